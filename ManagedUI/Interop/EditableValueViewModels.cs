using System;
using System.ComponentModel;
using NativeHost;

namespace ManagedUI.Interop
{
    /// <summary>
    /// A view model over one editable value of the host: its Value, read from and written to the host,
    /// and the host's verdict on it, IsInvalid. Each change of the host value is raised by name.
    /// </summary>
    public class EditableValueViewModelBase<T> : ManagedUI.Data.ViewModel, INotifyPropertyChanged, IDisposable
    {
        private HostModel m_Value;

        public EditableValueViewModelBase(HostModel value)
        {
            m_Value = value;
            m_Value.Changed += RaisePropertyChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public T Value
        {
            get { return m_Value.Get<T>("Value"); }
            set { m_Value["Value"] = value; }
        }

        public bool IsInvalid => m_Value.Get<bool>("IsInvalid");

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Dispose()
        {
            if (m_Value != null)
                m_Value.Changed -= RaisePropertyChanged;
            m_Value = null;
        }
    }

    public class EditableDoubleViewModel : EditableValueViewModelBase<double>
    {
        public EditableDoubleViewModel(HostModel value) : base(value) { }
    }

    public class EditableIntViewModel : EditableValueViewModelBase<int>
    {
        public EditableIntViewModel(HostModel value) : base(value) { }
    }

    public class EditableBoolViewModel : EditableValueViewModelBase<bool>
    {
        public EditableBoolViewModel(HostModel value) : base(value) { }
    }

    public class EditableStringViewModel : EditableValueViewModelBase<string>
    {
        public EditableStringViewModel(HostModel value) : base(value) { }
    }
}
