/*
 * Wraps native objects in disposable managed handles and builds data-binding view models on top of
 * them. NativeReference and NativeObserver each own one block that Module1.Block creates from a
 * raw pointer, and each passes that block to Module1.Free when disposed. ViewModelBase3 holds one
 * of each and raises property-change and error-change events. It tears down in a fixed order: the
 * registered destroyer callbacks run first, then the native model is reset, then the observer and
 * the model are disposed. InsertDefinitionReferenceViewModel adds a Name property that registers
 * itself as a destroyer, so teardown sets Name to null and in doing so disposes the string view
 * model it held.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using ManagedUI.Interop;
using Standard;

namespace Standard
{
    /// <summary>
    /// Size fixes the struct at 64 bytes although it declares only one 8-byte field, so the other
    /// bytes are opaque storage that travels with every copy.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x40)]
    [NativeCppClass]
    [UnsafeValueType]
    public struct NativeBlock2
    {
        private long m_Data;

        /// <summary>
        /// Reinterprets the struct's address as a NativeBlock64Content pointer and passes it to
        /// Module1.Release, so A_0 must point at a live block.
        /// </summary>
        [SpecialName]
        public static unsafe void Free(NativeBlock2* A_0)
        {
            Module1.Release((NativeBlock64Content*) A_0);
        }
    }
}

public sealed partial class NativeReference : IDisposable
{
    /// <summary>
    /// This block comes from Module1.Block in the constructor. Its first pointer-sized slot holds
    /// the IInsertDefinitionReference pointer that both getters read.
    /// </summary>
    private unsafe OpaqueBlock16_18* pPtr;

    /// <summary>
    /// Returns the pointer stored at the start of the block, not pPtr itself, so it is only
    /// meaningful before Dispose. GC.KeepAlive keeps this instance reachable until the read
    /// completes.
    /// </summary>
    public unsafe IInsertDefinitionReference* GetNativeReference()
    {
        IInsertDefinitionReference* referencePtr = *(IInsertDefinitionReference**) this.pPtr;
        GC.KeepAlive(this);
        return referencePtr;
    }

    /// <summary>
    /// Does the same read as GetNativeReference under a second name. The two must stay identical.
    /// </summary>
    [SpecialName]
    public unsafe IInsertDefinitionReference* op_MemberSelection()
    {
        IInsertDefinitionReference* referencePtr = *(IInsertDefinitionReference**) this.pPtr;
        GC.KeepAlive(this);
        return referencePtr;
    }

    /// <summary>
    /// Passes the block to Module1.Reset without changing pPtr, so Dispose still frees the same
    /// block afterwards.
    /// </summary>
    public unsafe void reset()
    {
        Module1.Reset(this.pPtr);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Both branches end in Module1.Free on the same field, so explicit disposal and the finalizer
    /// path release the block the same way.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
        if (A_0)
        {
            this.DestroyNative();
        }
        else
        {
            this.FinalizeNative();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    public unsafe NativeReference(IInsertDefinitionReference* p) => pPtr = Module1.Block<OpaqueBlock16_18>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

public sealed partial class NativeObserver : IDisposable
{
    /// <summary>
    /// This block comes from Module1.Block over the observer target. reset hands a new target to
    /// Module1.Replace and keeps the same block pointer.
    /// </summary>
    private unsafe NativeBlock16N26* pPtr;

    public unsafe void reset(InsertDefinitionObserverTarget* ptr)
    {
        Module1.Replace(this.pPtr, ptr);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Mirrors NativeReference: both disposal paths free the same block through Module1.Free.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
        if (A_0)
        {
            this.DestroyNative();
        }
        else
        {
            this.FinalizeNative();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    public unsafe NativeObserver(InsertDefinitionObserverTarget* p) => pPtr = Module1.Block<NativeBlock16N26>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

namespace ManagedUI.Interop
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ViewModelBase3 : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        private PropertyChangedEventHandler m_PropertyChangedHandlers;
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandlers;
        /// <summary>
        /// The model wrapper is reset during managed teardown and then disposed last, after the
        /// observer.
        /// </summary>
        protected readonly global::NativeReference m_spNativeModel;
        private readonly global::NativeObserver m_spModelObserverImpl;
        private bool m_IsDisposed;
        private Action<ICommand> m_CommandDestroyer;
        /// <summary>
        /// Each entry is a property setter that teardown calls with a null argument.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers;

        /// <summary>
        /// Example: a registered Name setter is called with null. Name is then non-null and differs
        /// from null, so the setter stores null, raises PropertyChanged("Name") and disposes the
        /// old EditableStringViewModel.
        /// </summary>
        private void ReleaseManagedResources()
        {
            Action<ICommand> action1 = this.m_CommandDestroyer;
            if (action1 != null)
            {
                action1(null);
                this.m_CommandDestroyer = null;
            }
            // Calls every registered delegate in registration order. DynamicInvoke is needed
            // because the list holds them as the untyped Delegate base.
            List<Delegate>.Enumerator enumerator = this.m_PropertyDestroyers.GetEnumerator();
            if (enumerator.MoveNext())
            {
                do
                {
                    ((Delegate) enumerator.Current).DynamicInvoke(new object[] { null });
                }
                while (enumerator.MoveNext());
            }
            // The native model is reset only after the destroyers run, so property view models are
            // released before the model behind them is reset.
            this.m_spNativeModel.reset();
            if (!this.m_IsDisposed)
            {
                this.m_IsDisposed = true;
            }
        }

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
            // cannot lose a handler in the read-combine-write of the field.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_PropertyChangedHandlers = (PropertyChangedEventHandler) Delegate.Combine(this.m_PropertyChangedHandlers, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_PropertyChangedHandlers = (PropertyChangedEventHandler) Delegate.Remove(this.m_PropertyChangedHandlers, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
        {
            // Copying the delegate to a local first means a concurrent unsubscribe cannot turn it
            // null between the check and the call.
            PropertyChangedEventHandler handler1 = this.m_PropertyChangedHandlers;
            if (handler1 != null)
            {
                handler1(value0, value1);
            }
        }

        /// <summary>
        /// The sender is always this instance.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_ErrorsChangedHandlers = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Combine(this.m_ErrorsChangedHandlers, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_ErrorsChangedHandlers = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Remove(this.m_ErrorsChangedHandlers, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_ErrorsChanged(object value0, DataErrorsChangedEventArgs value1)
        {
            EventHandler<DataErrorsChangedEventArgs> handler1 = this.m_ErrorsChangedHandlers;
            if (handler1 != null)
            {
                handler1(value0, value1);
            }
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public unsafe IInsertDefinitionReference* RawNativeModel
        {
            get
            {
                IInsertDefinitionReference* referencePtr = this.m_spNativeModel.GetNativeReference();
                GC.KeepAlive(this);
                return referencePtr;
            }
        }

        /// <summary>
        /// Every call appends an entry and duplicates are kept, so a setter registered twice runs
        /// twice at teardown.
        /// </summary>
        protected void RegisterPropertyDestroyer(Action<EditableStringViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// With A_0 true, the finally blocks still run after the early return and also if
        /// ReleaseManagedResources throws. With A_0 false, nothing is released.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
            {
                try
                {
                    this.ReleaseManagedResources();
                    return;
                }
                finally
                {
                    // The nested finally disposes m_spNativeModel even if disposing the observer
                    // throws. The observer always goes before the model.
                    try
                    {
                        this.m_spModelObserverImpl.Dispose();
                    }
                    finally
                    {
                        this.m_spNativeModel.Dispose();
                    }
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}

namespace PelroLin.Interop
{
    public class InsertDefinitionReferenceViewModel : global::ManagedUI.Interop.ViewModelBase3
    {
        private bool m_IsDisposed;
        private global::ManagedUI.Interop.EditableStringViewModel m_Name;
        private bool m_IsExpanded;

        public global::ManagedUI.Interop.EditableStringViewModel Name
        {
            get
            {
                return this.m_Name;
            }
            private set
            {
                // Every non-null assignment registers one more destroyer, including when the same
                // instance is assigned again. A null assignment registers none.
                if (value != null)
                {
                    RegisterPropertyDestroyer(newValue => this.Name = newValue);
                }
                global::ManagedUI.Interop.EditableStringViewModel spVm1 = null;
                global::ManagedUI.Interop.EditableStringViewModel spCurrent = this.m_Name;
                // The casts to object force a reference comparison. Assigning the current instance
                // again raises no event and disposes nothing.
                if ((object) spCurrent != (object) value)
                {
                    spVm1 = this.m_Name;
                    this.m_Name = value;
                    this.RaisePropertyChanged("Name");
                    // The replaced view model is owned here, so it is disposed once it has been
                    // swapped out. Replacing null disposes nothing.
                    if (spVm1 != null)
                    {
                        spVm1.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public bool IsExpanded
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_IsExpanded;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // PropertyChanged is raised only when the value actually changes, so setting the
                // same value again stays silent.
                if (this.m_IsExpanded != value)
                {
                    this.m_IsExpanded = value;
                    this.RaisePropertyChanged("IsExpanded");
                }
            }
        }

        /// <summary>
        /// With A_0 true, the flag is set and then base teardown runs in finally. With A_0 false,
        /// the empty try only routes the call to base.Dispose(false).
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
            {
                try
                {
                    if (!this.m_IsDisposed)
                    {
                        this.m_IsDisposed = true;
                    }
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            try
            {
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
}

