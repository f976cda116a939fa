namespace ManagedUI.Interop
{
    /// <summary>
    /// A ViewModel that wraps the C++ native model and its providers.
    /// </summary>    
    public partial class NativeViewModelBase2
    {
    }
}
