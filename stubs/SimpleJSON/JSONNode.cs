// Stand-in for SimpleJSON's JSONNode (outside code): base of all nodes; a missing key or index reads as a node equal to null.
using System;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public class JSONNode
    {
        // What a missing key or index reads as: == null, Value "", AsInt 0, Count 0; reads on it are missing too.
        private sealed class MissingNode : JSONNode { }
        internal static readonly JSONNode Missing = new MissingNode();

        internal string key = "";  // the key this node was last stored under in a JSONClass

        // A missing node and a JSON null compare equal to null.
        internal virtual bool IsNull { get { return this is MissingNode; } }

        public virtual void Add(JSONNode aItem) { throw Unsupported(); }
        public virtual void Add(string aKey, JSONNode aItem) { throw Unsupported(); }
        public virtual JSONNode this[int aIndex] { get { return Missing; } set { throw Unsupported(); } }
        public virtual JSONNode this[string aKey] { get { return Missing; } set { throw Unsupported(); } }
        public virtual int Count { get { return 0; } }
        public virtual string Key { get { return key; } }
        public virtual string Value { get { return ""; } set { throw Unsupported(); } }

        // Value parsed in the invariant culture; no number gives 0; AsInt truncates (saturating, as .NET converts).
        public virtual int AsInt
        {
            get { int i; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : (int)AsDouble; }
        }

        public virtual double AsDouble
        {
            get { double d; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0; }
        }

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.IsNull;
            bool bNull = b == null || (b is JSONNode && ((JSONNode)b).IsNull);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }

        public static implicit operator JSONNode(string s) { return s == null ? null : new JSONData(s); }
        public static implicit operator string(JSONNode d) { return ReferenceEquals(d, null) ? null : d.Value; }

        // Compact JSON text (a missing node writes null).
        public override string ToString() { StringBuilder sb = new StringBuilder(); Write(sb); return sb.ToString(); }

        internal virtual void Write(StringBuilder sb) { sb.Append("null"); }

        // What a container stores: anything == null (C# null, missing, JSON null) as a new JSON null.
        internal static JSONNode Child(JSONNode aItem) { return aItem == null ? new JSONData(null, false) : aItem; }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                int k = "\"\\\b\f\n\r\t".IndexOf(c);
                if (k >= 0) sb.Append('\\').Append("\"\\bfnrt"[k]);
                else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                else sb.Append(c);
            }
            sb.Append('"');
        }

        private NotSupportedException Unsupported() { return new NotSupportedException("SimpleJSON: not on a " + GetType().Name); }
    }
}
