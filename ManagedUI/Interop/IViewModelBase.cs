using System.ComponentModel;

namespace ManagedUI.Interop
{
    /// <summary>What every view model over a native model offers its view.</summary>
    public interface IViewModelBase : INotifyPropertyChanged
    {
    }
}
