/*
 * Holds an object's members as an ordered list of key and node pairs, found by a linear search on
 * the key. Reading by a key or an index gives that member's node or, when there is no such member,
 * a new JSONLazyCreator, so a chain of lookups never throws. It writes itself three ways: compact
 * text, indented text built from a caller's prefix, and a binary form made of a tag, a count and
 * then each key followed by its value.
 */
using System.Collections.Generic;
using System.IO;

namespace SimpleJSON {
    /// <summary>
    /// A JSON object: its members keep the order in which they were added, and adding a key that is
    /// there already replaces its value.
    /// </summary>
    public class JSONClass : JSONNode {
        private List<KeyValuePair<string, JSONNode>> m_Items = new List<KeyValuePair<string, JSONNode>>();
        public JSONClass () {
        }
        private int IndexOf (string aKey) {
            // String == is ordinal and case-sensitive, and the first match wins; a null key
            // matches only a null key.
            return m_Items.FindIndex(p => p.Key == aKey);
        }
        public override JSONNode this [int aIndex] {
            get {
                // An index out of range gives a lazy creator, not an exception.
                if (aIndex < 0 || aIndex >= m_Items.Count)
                    return new JSONLazyCreator(this);
                return m_Items[aIndex].Value;
            }
        }
        public override JSONNode this [string aKey] {
            get {
                int index = IndexOf(aKey);
                if (index < 0)
                    return new JSONLazyCreator(this);
                return m_Items[index].Value;
            }
            set { Add(aKey, value); }
        }
        public override int Count {
            get { return m_Items.Count; }
        }

        /// <summary>
        /// Replacing in place keeps the order: adding "a" again to {a, b} leaves a first.
        /// </summary>
        public override void Add (string aKey, JSONNode aItem) {
            int index = IndexOf(aKey);
            if (index < 0)
                m_Items.Add(new KeyValuePair<string, JSONNode>(aKey, aItem));
            else
                m_Items[index] = new KeyValuePair<string, JSONNode>(aKey, aItem);
        }
        public override JSONNode Remove (int aIndex) {
            // An index out of range removes nothing and returns null.
            if (aIndex < 0 || aIndex >= m_Items.Count)
                return null;
            JSONNode tmp = m_Items[aIndex].Value;
            m_Items.RemoveAt(aIndex);
            return tmp;
        }
        public override JSONNode Remove (JSONNode aNode) {
            // JSONNode's == compares references, so this drops every member that holds this very
            // node, and the node is returned even when none matched.
            m_Items.RemoveAll(p => p.Value == aNode);
            return aNode;
        }

        public override IEnumerable<JSONNode> Children {
            get {
                foreach (KeyValuePair<string, JSONNode> N in m_Items)
                    yield return N.Value;
            }
        }
        public override string ToString () {
            string tmp = "{";
            foreach (KeyValuePair<string, JSONNode> N in m_Items) {
                // The length is 1 only before the first member, so every member after it gets a
                // comma.
                if (tmp.Length > 1)
                    tmp += ", ";
                tmp += "\"" + Escape(N.Key) + "\" : " + N.Value.ToString();
            }
            tmp += "}";
            return tmp;
        }
        public override string ToString (string aPrefix) {
            string tmp = "{ ";
            foreach (KeyValuePair<string, JSONNode> N in m_Items) {
                // "{ " is two characters long, so only the text after a member is longer than 3
                // and needs a comma.
                if (tmp.Length > 3)
                    tmp += ", ";
                tmp += "\n" + aPrefix + "   ";
                tmp += "\"" + Escape(N.Key) + "\" : " + N.Value.ToString(aPrefix + "   ");
            }
            tmp += "\n" + aPrefix + "}";
            return tmp;
        }

        public override string ToJSON (int prefix) {
            // Two spaces per level: prefix 0 indents members and the closing brace by 2 spaces,
            // and a nested object at prefix 1 by 4.
            string s = new string(' ', (prefix + 1) * 2);
            string tmp = "{ ";
            foreach (KeyValuePair<string, JSONNode> N in m_Items) {
                if (tmp.Length > 3)
                    tmp += ", ";
                tmp += "\n" + s;
                tmp += "\"" + Escape(N.Key) + "\": " + N.Value.ToJSON(prefix + 1);
            }
            tmp += "\n" + s + "}";
            return tmp;
        }

        public override void Serialize (BinaryWriter aWriter) {
            aWriter.Write((byte)JSONBinaryTag.Class);
            // BinaryWriter writes the count as 4 bytes and each key as a length-prefixed string,
            // and each value then writes its own tag.
            aWriter.Write(m_Items.Count);
            foreach (KeyValuePair<string, JSONNode> N in m_Items) {
                aWriter.Write(N.Key);
                N.Value.Serialize(aWriter);
            }
        }
    } // End of JSONClass
}
