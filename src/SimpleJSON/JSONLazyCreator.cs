namespace SimpleJSON {
    /// <summary>
    /// Stands for a child that is not there, so that a lookup by a missing key or index never throws:
    /// it reads as a null string, and its own children are lazy creators too.
    /// </summary>
    public class JSONLazyCreator : JSONNode {
        /// <param name="aNode">The node that was asked for the missing child.</param>
        public JSONLazyCreator (JSONNode aNode) {
        }
    } // End of JSONLazyCreator
}
