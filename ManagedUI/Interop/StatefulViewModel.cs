using System;
using System.ComponentModel;

namespace ManagedUI.Interop
{
    /// <summary>
    /// A view model that holds its own state (no native model): what its creator assigns to it.
    /// </summary>
    public abstract class StatefulViewModel : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>The modal content that shows one stateful view model.</summary>
    public abstract class StatefulViewModelModalContentViewModel : ModalContentBaseViewModel
    {
        public abstract override StatefulViewModel Content { get; }
    }
}
