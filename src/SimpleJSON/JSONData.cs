using System.IO;

namespace SimpleJSON {
    /// <summary>
    /// A string, number, true, false or null. Numbers and the three words keep their text and are
    /// written back without quotes.
    /// </summary>
    public class JSONData : JSONNode {
        private string m_Data;
        private bool m_Literal;
        public JSONData (string aData) {
            m_Data = aData;
        }
        internal JSONData (string aData, bool aLiteral) {
            m_Data = aData;
            m_Literal = aLiteral;
        }
        public override string Value {
            get { return m_Data; }
        }
        public override string ToString () {
            if (m_Literal)
                return m_Data ?? "null";
            return "\"" + Escape(m_Data) + "\"";
        }
        public override void Serialize (BinaryWriter aWriter) {
            aWriter.Write((byte)JSONBinaryTag.Value);
            aWriter.Write(m_Data ?? "null");
        }
    } // End of JSONData
}
