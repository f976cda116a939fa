namespace msclr.interop
{
    /// <summary>
    /// Base type for the marshalling helper types.
    /// </summary>
    internal class context_node_base
    {
        /// <summary>
        /// Static and mutable, so the value is shared by every derived marshaler type.
        /// </summary>
        public static bool _Needs_Context = true;
    }
}
