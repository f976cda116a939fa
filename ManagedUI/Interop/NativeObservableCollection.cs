namespace ManagedUI.Interop
{
    /// <summary>
    /// This class contains an observable collection that uses a C proxy object
    /// </summary>
	public partial class NativeObservableCollection
    {
    }
}
