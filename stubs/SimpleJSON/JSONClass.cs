// Stand-in for SimpleJSON's JSONClass (outside code): a JSON object; keys keep their insertion order.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONClass : JSONNode
    {
        private readonly List<string> keys = new List<string>();
        private readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

        public JSONClass() { }

        // An existing key keeps its place and gets the new value; a null key throws.
        public override void Add(string aKey, JSONNode aItem)
        {
            aItem = Child(aItem);
            if (!items.ContainsKey(aKey)) keys.Add(aKey);
            items[aKey] = aItem;
            aItem.key = aKey;
        }

        public override JSONNode this[string aKey]
        {
            get { JSONNode n; return aKey != null && items.TryGetValue(aKey, out n) ? n : Missing; }
            set { Add(aKey, value); }
        }

        // The i-th child in insertion order.
        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < keys.Count ? items[keys[aIndex]] : Missing; }
        }

        public override int Count { get { return keys.Count; } }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < keys.Count; ++i)
            {
                if (i > 0) sb.Append(',');
                WriteString(sb, keys[i]);
                items[keys[i]].Write(sb.Append(':'));
            }
            sb.Append('}');
        }
    }
}
