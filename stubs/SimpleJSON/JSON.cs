// Stand-in for SimpleJSON's JSON (outside code): parses JSON text into JSONNode trees.
using System;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public static class JSON
    {
        // Throws FormatException unless the text is exactly one JSON value.
        public static JSONNode Parse(string aJSON)
        {
            if (aJSON == null) throw new ArgumentNullException("aJSON");
            JSONReader r = new JSONReader { s = aJSON };
            JSONNode node = r.Value();
            if (r.More()) throw r.Error();
            return node;
        }
    }

    internal class JSONReader
    {
        public string s;
        int pos;

        // Skips white space; false at the end of the text.
        public bool More()
        {
            while (At(" \t\n\r")) ++pos;
            return pos < s.Length;
        }

        public FormatException Error()
        {
            return new FormatException("JSON: unexpected " + (pos < s.Length ? "'" + s[pos] + "'" : "end") + " at position " + pos);
        }

        bool At(string chars) { return pos < s.Length && chars.IndexOf(s[pos]) >= 0; }
        bool Skip(string chars) { return At(chars) && ++pos > 0; }
        bool Take(char c) { More(); return Skip(c.ToString()); }
        void Expect(char c) { if (!Take(c)) throw Error(); }

        bool Word(string w) { return string.CompareOrdinal(s, pos, w, 0, w.Length) == 0 && (pos += w.Length) > 0; }
        bool Digits() { int start = pos; while (At("0123456789")) ++pos; return pos > start; }

        public JSONNode Value()
        {
            if (Take('{'))
            {
                JSONClass obj = new JSONClass();
                if (Take('}')) return obj;
                do
                {
                    More();
                    string key = String();
                    Expect(':');
                    obj.Add(key, Value());
                } while (Take(','));
                Expect('}');
                return obj;
            }
            if (Take('['))
            {
                JSONArray arr = new JSONArray();
                if (Take(']')) return arr;
                do arr.Add(Value()); while (Take(','));
                Expect(']');
                return arr;
            }
            if (At("\"")) return new JSONData(String());
            if (Word("true")) return new JSONData("true", false);
            if (Word("false")) return new JSONData("false", false);
            if (Word("null")) return new JSONData(null, false);
            // -?(0|[1-9][0-9]*)(.[0-9]+)?([eE][+-]?[0-9]+)?
            int start = pos;
            Skip("-");
            // A bare word other than true, false or null, or a malformed number, throws a
            // FormatException in this stub; SimpleJSON's own parser is lenient and takes such an
            // unquoted token as a value.
            if (!Skip("0") && !Digits()) throw Error();
            if (Skip(".") && !Digits()) throw Error();
            if (Skip("eE"))
            {
                Skip("+-");
                if (!Digits()) throw Error();
            }
            return new JSONData(s.Substring(start, pos - start), false);
        }

        // A quoted string with its escapes resolved.
        string String()
        {
            if (!Skip("\"")) throw Error();
            StringBuilder sb = new StringBuilder();
            while (pos < s.Length && s[pos] >= ' ')
            {
                char c = s[pos++];
                if (c == '"') return sb.ToString();
                if (c != '\\') { sb.Append(c); continue; }
                int k = pos < s.Length ? "\"\\/bfnrtu".IndexOf(s[pos]) : -1;
                int code;
                if (k >= 0 && k < 8) sb.Append("\"\\/\b\f\n\r\t"[k]);
                else if (k == 8 && pos + 5 <= s.Length && int.TryParse(s.Substring(pos + 1, 4),
                    NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code)) sb.Append((char)code);
                else throw Error();
                pos += k == 8 ? 5 : 1;
            }
            throw Error();
        }
    }
}
