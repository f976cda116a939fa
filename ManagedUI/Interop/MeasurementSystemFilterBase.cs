/*
 * Lets a view set a measurement system filter from text and keeps the lists of its standard and
 * recent values in step with the host. A string command parses the text into the filter enum and
 * assigns Value. The command is torn down as a property destroyer, which clears the property,
 * raises its change and then disposes it. The two collection overrides read the Value of the host
 * object that a native value points to, and add it to or remove it from the given list.
 */
namespace ManagedUI.Interop
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Input;

    using MeasurementSystemFilter = PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.MeasurementSystemFilter;

    /// <summary>
    ///     Editable measurement system filter that can be assigned from text; its standard and recent
    ///     values are the host's.
    /// </summary>
    public class MeasurementSystemFilterBase : MeasurementFilterViewModelBase {

        private bool m_IsDisposed;

        private ICommand m_AssignValueCommand;

        protected unsafe MeasurementSystemFilterBase(Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList.IEditableMeasurementSystemFilter* model)
            : base(model) {
            // DelegateCommand<string> casts the command parameter to string, so a bound parameter
            // must be text or null.
            this.m_AssignValueCommand = new ManagedUI.Controls.Commands.DelegateCommand<string>(this.OnAssignValueCommand);
            this.RegisterPropertyDestroyer(this.DestroyAssignValueCommandProperty);
        }

        [Browsable(false)]
        [DisplayName("AssignValueCommand")]
        public ICommand AssignValueCommand {
            get {
                return this.m_AssignValueCommand;
            }
        }

        private void DestroyAssignValueCommandProperty() {
            this.m_InPropertyDestroyer = true;
            ICommand vm = this.m_AssignValueCommand;
            // The field is cleared and the change raised before disposal, so bindings let go of
            // the command before its delegates are dropped.
            this.m_AssignValueCommand = (ICommand)null;
            this.RaisePropertyChanged("AssignValueCommand");
            IDisposable disposable = vm as IDisposable;
            if(disposable != null) {
                disposable.Dispose();
            }
            System.GC.KeepAlive(this);
        }

        private void OnAssignValueCommand(string value) {
            // Enum.Parse takes the runtime enum type of the current Value and the text of a member
            // name; text that names no member throws, and Value is left as it was.
            Value = (MeasurementSystemFilter)Enum.Parse(Value.GetType(), value);
            System.GC.KeepAlive(this);
        }

        /// <summary>Adds the host value that spValue holds.</summary>
        protected override unsafe void AddCollectionValue(ObservableCollection<MeasurementSystemFilter> collection, NativeLayouts.ValueNative* spValue) {
            // spValue is read as a pointer to a pointer to the host object, which Native.Of wraps
            // so its Value can be read.
            collection.Add(NativeHost.Native.Of(*(void**)spValue).Get<MeasurementSystemFilter>("Value"));
        }

        /// <summary>Removes the host value that spValue holds.</summary>
        protected override unsafe void RemoveCollectionValue(ObservableCollection<MeasurementSystemFilter> collection, NativeLayouts.ValueNative* spValue) {
            // ObservableCollection.Remove takes out only the first equal value and does nothing if
            // none matches.
            collection.Remove(NativeHost.Native.Of(*(void**)spValue).Get<MeasurementSystemFilter>("Value"));
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool isManual) {
            if(isManual != false) {
                try {
                    if(this.m_IsDisposed == false)
                    {
                        this.m_IsDisposed = true;
                    }
                    return;
                } finally {
                    // Runs after the return above, so the base is disposed on every manual call,
                    // not just the first.
                    base.Dispose(true);
                }
            }
            else {
                try {} finally {
                    base.Dispose(false);
                }
            }
        }
    }
}
