// Stand-in for SimpleJSON's JSONArray (outside code): an ordered list of nodes.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> items = new List<JSONNode>();

        public JSONArray() { }

        public override void Add(JSONNode aItem) { items.Add(Child(aItem)); }

        // Out of range reads as a missing node; setting out of range appends.
        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < items.Count ? items[aIndex] : Missing; }
            set { if (aIndex >= 0 && aIndex < items.Count) items[aIndex] = Child(value); else Add(value); }
        }

        public override int Count { get { return items.Count; } }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < items.Count; ++i)
                items[i].Write(i > 0 ? sb.Append(',') : sb);
            sb.Append(']');
        }
    }
}
