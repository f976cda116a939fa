using ManagedUI.Data;
using NativeHost;

namespace PelroLin.Implementations
{
    /// <summary>
    /// The data model of a tool item's connection reference; it has no values of its own.
    /// </summary>
    public class ConnectionReferenceModel : Model
    {
        public ConnectionReferenceModel() : this(new HostModel()) { }

        public ConnectionReferenceModel(HostModel native) : base(native) { }
    }
}
