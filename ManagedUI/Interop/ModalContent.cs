using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ManagedUI.Interop
{
    /// <summary>One content of a modal dialog: the view model that the dialog shows.</summary>
    public abstract class ModalContentBaseViewModel : IDisposable
    {
        public abstract INotifyPropertyChanged Content { get; }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>The modal contents that a designer shows one above another; disposed with it.</summary>
    public class ModalContentBaseViewModelStack : Stack<ModalContentBaseViewModel>, IDisposable
    {
        public void Dispose()
        {
            while (Count > 0)
                Pop().Dispose();
        }
    }
}
