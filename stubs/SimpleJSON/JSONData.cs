// Stand-in for SimpleJSON's JSONData (outside code): a leaf value (string, number, boolean or JSON null).
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        private string text;  // as written in JSON (null for a JSON null)
        private bool quoted;  // a string, not a number or boolean

        public JSONData(int aData) : this(aData.ToString(CultureInfo.InvariantCulture), false) { }
        internal JSONData(string aData) : this(aData, true) { }
        internal JSONData(string aText, bool aQuoted) { text = aText; quoted = aQuoted; }

        internal override bool IsNull { get { return text == null; } }

        // A JSON null reads as ""; setting makes this a string (null: a JSON null).
        public override string Value
        {
            get { return text ?? ""; }
            set { text = value; quoted = true; }
        }

        internal override void Write(StringBuilder sb)
        {
            if (text == null) sb.Append("null");
            else if (quoted) WriteString(sb, text);
            else sb.Append(text);
        }
    }
}
