using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SimpleJSON {
    /// <summary>
    /// Base of every node. Objects and arrays override the members that hold children; any other node
    /// has none, and asking it for a child gives a JSONLazyCreator, which reads as null.
    /// </summary>
    public abstract class JSONNode {
        public virtual JSONNode this [int aIndex] {
            get { return new JSONLazyCreator(this); }
            set { }
        }
        public virtual JSONNode this [string aKey] {
            get { return new JSONLazyCreator(this); }
            set { }
        }
        public virtual string Value {
            get { return null; }
        }
        public virtual int Count {
            get { return 0; }
        }

        public virtual void Add (string aKey, JSONNode aItem) {
        }
        public virtual JSONNode Remove (int aIndex) {
            return null;
        }
        public virtual JSONNode Remove (JSONNode aNode) {
            return aNode;
        }

        public virtual IEnumerable<JSONNode> Children {
            get { yield break; }
        }
        public override string ToString () {
            return "null";
        }
        public virtual string ToString (string aPrefix) {
            return ToString ();
        }
        public virtual string ToJSON (int prefix) {
            return ToString ();
        }
        public virtual void Serialize (BinaryWriter aWriter) {
        }

        /// <summary>
        /// A node reads as its text; a missing node, or an object or array, as null.
        /// </summary>
        public static implicit operator string (JSONNode d) {
            return d == null ? null : d.Value;
        }
        // Nodes compare by reference, so "N == null" asks whether there is a node at all.
        public static bool operator == (JSONNode a, object b) {
            return ReferenceEquals(a, b);
        }
        public static bool operator != (JSONNode a, object b) {
            return !ReferenceEquals(a, b);
        }
        public override bool Equals (object obj) {
            return ReferenceEquals(this, obj);
        }
        public override int GetHashCode () {
            return base.GetHashCode();
        }

        internal static string Escape (string aText) {
            StringBuilder result = new StringBuilder();
            foreach (char c in aText) {
                switch (c) {
                    case '\\': result.Append("\\\\"); break;
                    case '"': result.Append("\\\""); break;
                    case '\n': result.Append("\\n"); break;
                    case '\r': result.Append("\\r"); break;
                    case '\t': result.Append("\\t"); break;
                    case '\b': result.Append("\\b"); break;
                    case '\f': result.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            result.Append("\\u" + ((int)c).ToString("x4"));
                        else
                            result.Append(c);
                        break;
                }
            }
            return result.ToString();
        }
    } // End of JSONNode
}
