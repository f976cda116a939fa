/*
 * Manages lifetimes for a native tool assembly record and the managed wrappers around it. Small
 * sealed handle classes each own a native block through pPtr; they read the pointer stored in it,
 * reset or reassign it through Module1 helpers, and free it on Dispose. NativeRecordViewModelBase
 * uses two such handles, for the record and its observer, and disposes registered property values
 * before releasing them. ToolAssemblyRecordViewModel adds result messages and image data on top.
 * ResultMessageCollection exposes wrapped messages read-only and, on disposal, detaches its native
 * observer, disposes each item and then frees its handles.
 */
#nullable disable
public sealed unsafe partial class NativeModelHandle2 : global::System.IDisposable
{
    /// <summary>
    /// Points at a native block whose first word holds the record pointer; GetPointer and
    /// op_MemberSelection both read that word.
    /// </summary>
    private global::Standard.NativeBlock16N02* pPtr;

    public global::IToolAssemblyRecord* GetPointer()
    {
        // Reinterprets the block as a pointer to a pointer and dereferences once, so pPtr must
        // point at a live block.
        var __ptr = *(global::IToolAssemblyRecord**) pPtr;
        global::System.GC.KeepAlive(this);
        return __ptr;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public global::IToolAssemblyRecord* op_MemberSelection()
    {
        // Returns the same stored pointer as GetPointer.
        var __ptr = *(global::IToolAssemblyRecord**) pPtr;
        global::System.GC.KeepAlive(this);
        return __ptr;
    }

    public void reset()
    {
        // Clears the record pointer held in the block through Module1; pPtr itself is left
        // unchanged.
        global::Module1.ResetRecordPointer(pPtr);
        global::System.GC.KeepAlive(this);
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean A_0)
    {
        // Explicit disposal frees through Dealloc, while the finalizer-side path uses
        // FinalizeNative.
        if (A_0) {
            Dealloc();
        }
        else {
            FinalizeNative();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        global::System.GC.SuppressFinalize(this);
        global::System.GC.KeepAlive(this);
    }
}
public sealed unsafe partial class ModelObserverHandle3 : global::System.IDisposable
{
    private global::Standard.NativeBlock16N40* pPtr;

    /// <summary>
    /// Replaces the observer stored in the block with ptr; the block pointer itself is not
    /// reassigned.
    /// </summary>
    public void reset(global::ManagedUI.Interop.NativeModelObserver2* ptr)
    {
        global::Module1.ResetModelObserverPointer(pPtr, ptr);
        global::System.GC.KeepAlive(this);
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean A_0)
    {
        if (A_0) {
            Dealloc();
        }
        else {
            FinalizeNative();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        global::System.GC.SuppressFinalize(this);
        global::System.GC.KeepAlive(this);
    }
}
namespace ManagedUI.Interop
{
    [global::System.ComponentModel.TypeConverter(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
    public partial class NativeRecordViewModelBase : global::System.ComponentModel.INotifyPropertyChanged, global::System.ComponentModel.INotifyDataErrorInfo, global::System.IDisposable
    {
        private global::System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler_;
        private global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> ErrorsChangedEventHandler_;
        /// <summary>
        /// Owns the record; RawNativeModel reads through it, and disposal resets it and then frees
        /// it.
        /// </summary>
        protected readonly global::NativeModelHandle2 m_spNativeModel;
        private readonly global::ModelObserverHandle3 m_spModelObserverImpl;
        private global::System.Boolean m_IsDisposed;
        private global::System.Action<global::System.Windows.Input.ICommand> m_CommandDestroyer;
        /// <summary>
        /// Setters are stored as Delegate so the list can mix Action&lt;T&gt; types;
        /// ResetPropertiesToUninitialized calls each with null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::System.Delegate> m_PropertyDestroyers;

        /// <summary>
        /// Tears down in a fixed order: commands, then registered properties, then the native
        /// record reset. Setters given null register nothing, so the list stays unmodified during
        /// the foreach.
        /// </summary>
        private void ResetPropertiesToUninitialized()
        {
            var __commandDestroyer = m_CommandDestroyer;
            if (__commandDestroyer != null) {
                // Clearing the delegate after the call makes a second reset skip commands, while
                // property destroyers stay listed and run again against fields that are already
                // null.
                __commandDestroyer(null);
                m_CommandDestroyer = null;
            }
            foreach (var __propertyDestroyer in m_PropertyDestroyers) {
                __propertyDestroyer.DynamicInvoke(new global::System.Object[] { null });
            }
            m_spNativeModel.reset();
            if (!m_IsDisposed) {
                m_IsDisposed = true;
            }
        }

        public virtual event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks this instance for the duration of the accessor, which serializes
            // subscriptions.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [global::System.Runtime.CompilerServices.SpecialName]
            add {
                PropertyChangedEventHandler_ = (global::System.ComponentModel.PropertyChangedEventHandler) global::System.Delegate.Combine(PropertyChangedEventHandler_, value);
                global::System.GC.KeepAlive(this);
            }

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [global::System.Runtime.CompilerServices.SpecialName]
            remove {
                PropertyChangedEventHandler_ = (global::System.ComponentModel.PropertyChangedEventHandler) global::System.Delegate.Remove(PropertyChangedEventHandler_, value);
                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_PropertyChanged(global::System.Object value0, global::System.ComponentModel.PropertyChangedEventArgs value1)
        {
            // The local copy keeps a concurrent unsubscribe from nulling the delegate between the
            // check and the call.
            var __eventHandler = PropertyChangedEventHandler_;
            if (__eventHandler != null)
                __eventHandler(value0, value1);
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            // The sender is always this view model, so a handler subscribed to several can tell
            // the source.
            raise_PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        public virtual event global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> ErrorsChanged
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [global::System.Runtime.CompilerServices.SpecialName]
            add {
                ErrorsChangedEventHandler_ = (global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>) global::System.Delegate.Combine(ErrorsChangedEventHandler_, value);
                global::System.GC.KeepAlive(this);
            }

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [global::System.Runtime.CompilerServices.SpecialName]
            remove {
                ErrorsChangedEventHandler_ = (global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>) global::System.Delegate.Remove(ErrorsChangedEventHandler_, value);
                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_ErrorsChanged(global::System.Object value0, global::System.ComponentModel.DataErrorsChangedEventArgs value1)
        {
            var __eventHandler = ErrorsChangedEventHandler_;
            if (__eventHandler != null)
                __eventHandler(value0, value1);
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new global::System.ComponentModel.DataErrorsChangedEventArgs(propertyName));
        }
        public unsafe global::IToolAssemblyRecord* RawNativeModel
        {
            get
            {
                // KeepAlive below keeps this object and its handle reachable until the pointer has
                // been read.
                var __ptr = m_spNativeModel.GetPointer();
                global::System.GC.KeepAlive(this);
                return __ptr;
            }
        }

        /// <summary>
        /// Registration for ResultMessageCollection-typed properties. Dispose calls it with null,
        /// which disposes the current collection.
        /// </summary>
        protected void RegisterPropertyDestroyer(global::System.Action<global::ManagedUI.Interop.ResultMessageCollection> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }

        protected unsafe void SetCollectionProperty(global::System.Action<global::ManagedUI.Interop.ResultMessageCollection> setter, global::IResultMessageCollection* collection)
        {
            // Reinterprets the pointer as NativeHandleK* and builds a new managed wrapper on every
            // call, then hands it to the setter.
            setter(new global::ManagedUI.Interop.ResultMessageCollection((global::NativeHandleK*)collection));
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean A_0)
        {
            // Only the explicit path releases anything. The inner finally blocks free the observer
            // and the record handle even if a property destroyer throws.
            if (A_0) {
                try {
                    {
                        ResetPropertiesToUninitialized();
                    }
                }
                finally {
                    try {
                        m_spModelObserverImpl.Dispose();
                    }
                    finally {
                        try {
                            m_spNativeModel.Dispose();
                        }
                        finally {
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            global::System.GC.SuppressFinalize(this);
            global::System.GC.KeepAlive(this);
        }
    }
}
namespace PelroLin.Interop
{
    public class ToolAssemblyRecordViewModel : global::ManagedUI.Interop.NativeRecordViewModelBase
    {
        /// <summary>
        /// The explicit values keep each member's number fixed regardless of declaration order, so
        /// conversions between integers and RecordState stay stable.
        /// </summary>
        public enum RecordState
        {
            Success = 0,
            Information = 1,
            Warning = 2,
            Invalid = 3,
            Failure = 4,
        }

        /// <summary>
        /// This is separate from the base class's private flag of the same name, and only this
        /// class's Dispose reads it.
        /// </summary>
        private global::System.Boolean m_IsDisposed;
        private global::ManagedUI.Interop.ResultMessageCollection m_ResultMessages;
        private global::System.Collections.Generic.IList<System.Byte[]> m_ImageFiles;

        public global::ManagedUI.Interop.ResultMessageCollection ResultMessages
        {
            get
            {
                return m_ResultMessages;
            }
            private set
            {
                if (value != null) {
                    // Each non-null assignment adds a destroyer, so Dispose later sets
                    // ResultMessages to null and disposes whichever collection is held then.
                    RegisterPropertyDestroyer(collection => ResultMessages = collection);
                }
                if ((object) m_ResultMessages != value) {
                    var __oldValue = m_ResultMessages;
                    m_ResultMessages = value;
                    // Raised before the old collection is disposed, so bound views switch to the
                    // new one first.
                    RaisePropertyChanged("ResultMessages");
                    if (__oldValue != null) {
                        __oldValue.Dispose();
                    }
                }
                global::System.GC.KeepAlive(this);
            }
        }

        public global::System.Collections.Generic.IList<System.Byte[]> ImageFiles
        {
            get
            {
                return m_ImageFiles;
            }
            private set
            {
                // Reference comparison, so assigning a different list with the same contents still
                // raises. Only "ImageFiles" is raised, so views bound to ShowImagePopup or
                // FirstImage get no notification from this setter, and the old list is not
                // disposed.
                if (m_ImageFiles != value)
                {
                    m_ImageFiles = value;
                    RaisePropertyChanged("ImageFiles");
                }
            }
        }

        public global::System.Boolean ShowImagePopup
        {
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                // True when at least one image is held. Count is read on each call, so the result
                // follows later edits to the list.
                var __result = m_ImageFiles.Count > 0;
                global::System.GC.KeepAlive(this);
                return __result;
            }
        }

        public System.Byte[] FirstImage
        {
            get
            {
                // Example: with two arrays held, it returns the first; with none, it returns a
                // zero-length array, a new instance on each call rather than null.
                var __result =  m_ImageFiles.Count > 0 ? m_ImageFiles[0] : new System.Byte []{};
                global::System.GC.KeepAlive(this);
                return __result;
            }
        }

        public global::System.Boolean ShowMessagePopup
        {
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                // Reads the message collection's Count on each call, so the result follows changes
                // to the collection.
                var __result = m_ResultMessages.Count > 0;
                global::System.GC.KeepAlive(this);
                return __result;
            }
        }

        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean A_0)
        {
            if (A_0) {
                if (m_IsDisposed)
                {
                    // A repeat call returns before the try, so base.Dispose(true) does not run
                    // again.
                    return;
                }
                try {
                    {
                        // The flag is set before base.Dispose(true) runs in the finally, so the
                        // guard above holds even if base disposal throws.
                        m_IsDisposed = true;
                    }
                }
                finally {
                    base.Dispose(true);
                }
            }
            else {
                try {
                }
                finally {
                    // Only forwards to the base, whose Dispose(false) does nothing.
                    base.Dispose(false);
                }
            }
        }
    }
}
public sealed unsafe partial class NativeValueHandle : global::System.IDisposable
{
    /// <summary>
    /// Points at a 16-byte native block holding one NativeBlock pointer, which GetPointer reads
    /// back.
    /// </summary>
    private global::Standard.NativeBlock16N52* pPtr;

    public NativeValueHandle(global::Standard.NativeBlock* t)
    {
        // If the allocation returns null, __result stays null, so pPtr can end up null without any
        // exception.
        var __block = (global::Standard.NativeBlock16N52*) global::Module1.AllocateMemory(16ul);
        var __constructed = false;
        global::Standard.NativeBlock16N52* __result;
        // If construction throws, __constructed stays false and the finally frees the block, so a
        // failed construction leaks no memory.
        try {
            __result = __block != null ? global::Module1.ConstructValuePointer(__block, t) : null;
            __constructed = true;
        }
        finally {
            if (!__constructed) {
                global::Module1.delete(__block, 16ul);
            }
        }
        pPtr = __result;
        global::System.GC.KeepAlive(this);
    }

    public global::Standard.NativeBlock* GetPointer()
    {
        var __ptr = *(global::Standard.NativeBlock**) pPtr;
        global::System.GC.KeepAlive(this);
        return __ptr;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public global::NativeValueHandle op_Assign(global::Standard.NativeBlock* ptr)
    {
        // A new block replaces pPtr and the old block is released once the new one is built.
        // Assigning null still constructs an empty pointer block.
        var __block = (global::Standard.NativeBlock16N52*) global::Module1.AllocateMemory(16ul);
        var __constructed = false;
        global::Standard.NativeBlock16N52* __result;
        try {
            __result = __block != null ? global::Module1.ConstructValuePointer(__block, ptr) : null;
            __constructed = true;
        }
        finally {
            if (!__constructed) {
                global::Module1.delete(__block, 16ul);
            }
        }
        // If constructing the new block throws, this line is never reached, and the handle keeps
        // its old block untouched.
        Dealloc();
        pPtr = __result;
        global::System.GC.KeepAlive(this);
        // Returning this lets assignments chain the way an assignment operator does.
        return this;
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean A_0)
    {
        if (A_0) {
            Dealloc();
        }
        else {
            FinalizeNative();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        global::System.GC.SuppressFinalize(this);
        global::System.GC.KeepAlive(this);
    }
}
public sealed unsafe partial class CollectionObserverHandle4 : global::System.IDisposable
{
    private global::Standard.NativeBlock16N14* pPtr;

    [global::System.Runtime.CompilerServices.SpecialName]
    public global::CollectionObserverHandle4 op_Assign(global::ManagedUI.Interop.NativeCollectionObserver* ptr)
    {
        // Follows the same build-then-swap order as NativeValueHandle.op_Assign: the 16-byte block
        // is freed if construction fails, and the old block is released only after the new one
        // exists.
        var __block = (global::Standard.NativeBlock16N14*) global::Module1.AllocateMemory(16ul);
        var __constructed = false;
        global::Standard.NativeBlock16N14* __result;
        try {
            __result = __block != null ? global::Module1.ConstructCollectionObserverPointer(__block, ptr) : null;
            __constructed = true;
        }
        finally {
            if (!__constructed) {
                global::Module1.delete(__block, 16ul);
            }
        }
        Dealloc();
        pPtr = __result;
        global::System.GC.KeepAlive(this);
        return this;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public global::ManagedUI.Interop.NativeCollectionObserver* op_MemberSelection()
    {
        // Returns the observer pointer stored in the block; ResultMessageCollection passes it to
        // DetachCollectionObserver before replacing it.
        var __ptr = *(global::ManagedUI.Interop.NativeCollectionObserver**) pPtr;
        global::System.GC.KeepAlive(this);
        return __ptr;
    }

    public void reset(global::ManagedUI.Interop.NativeCollectionObserver* ptr)
    {
        // Changes the observer inside the existing block, whereas op_Assign allocates a new block.
        global::Module1.ResetCollectionObserverPointer(pPtr, ptr);
        global::System.GC.KeepAlive(this);
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean A_0)
    {
        if (A_0) {
            Dealloc();
        }
        else {
            FinalizeNative();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        global::System.GC.SuppressFinalize(this);
        global::System.GC.KeepAlive(this);
    }
}
namespace Standard
{
    [global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
    [global::System.Runtime.CompilerServices.NativeCppClassAttribute]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 64)]
    public struct NativeBlock
    {
        private long m_Storage;

        [global::System.Runtime.CompilerServices.SpecialName]
        public static unsafe void Release(global::Standard.NativeBlock* A_0)
        {
            // Expects a live block; it is cast to NativeBlockAccess* and handed to Module1 for
            // release.
            global::Module1.ReleaseNativeBlock((global::Standard.NativeBlockAccess*) A_0);
        }
    }
}
namespace ManagedUI.Interop
{
    [global::System.Reflection.DefaultMemberAttribute("Item")]
    public unsafe partial class ResultMessageCollection : global::System.Collections.ObjectModel.ReadOnlyObservableCollection<global::PelroLin.Interop.ResultMessageViewModel>, global::System.IDisposable
    {
        private global::System.Boolean m_IsDisposed;
        /// <summary>
        /// Converts a native observable proxy into a ResultMessageViewModel; it is cleared on
        /// disposal.
        /// </summary>
        private ProxyWrapping m_ProxyWrapping;
        private readonly global::NativeValueHandle m_spWrapping;
        /// <summary>
        /// Both handles are readonly. Disposal first reassigns their contents to null and then
        /// disposes the handles themselves.
        /// </summary>
        private readonly global::CollectionObserverHandle4 m_spCollectionObserver;

        /// <summary>
        /// Empty hook called on both dispose paths.
        /// </summary>
        private void OnManagedDisposing()
        {
        }

        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean A_0)
        {
            if (A_0) {
                if (m_IsDisposed)
                {
                    return;
                }
                try {
                    {
                        // Assigning null builds a fresh block around a null pointer and frees the
                        // previous block.
                        m_spWrapping.op_Assign((global::Standard.NativeBlock*) null);
                        m_ProxyWrapping = null;
                        // Called once per collection, on the first explicit Dispose, because the
                        // m_IsDisposed check comes first.
                        global::Module1.DetachCollectionObserver(m_spCollectionObserver.op_MemberSelection());
                        // The observer pointer was read for the detach call just above, before
                        // this replacement; after op_Assign(null) the block holds null.
                        m_spCollectionObserver.op_Assign((global::ManagedUI.Interop.NativeCollectionObserver*) null);
                        // Each non-null item is cast to IDisposable and disposed. The items stay
                        // in the collection afterwards, since it is read-only and nothing here
                        // removes them.
                        foreach (var __item in this) {
                            if (__item is not null) {
                                ((global::System.IDisposable) __item).Dispose();
                            }
                        }
                        OnManagedDisposing();
                        // Set last, so if a step above throws, the flag stays false while the
                        // finally still disposes both handles.
                        m_IsDisposed = true;
                    }
                }
                finally {
                    // The handles are disposed even if the body throws: the observer handle first,
                    // then the wrapping handle.
                    try {
                        m_spCollectionObserver.Dispose();
                    }
                    finally {
                        try {
                            m_spWrapping.Dispose();
                        }
                        finally {
                        }
                    }
                }
            }
            else {
                // The finalizer-side path only calls the empty hook and leaves both handles alone.
                OnManagedDisposing();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            global::System.GC.SuppressFinalize(this);
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Signature for turning a raw IObservableModelProxy* into an item view model;
        /// m_ProxyWrapping holds one.
        /// </summary>
        public unsafe delegate global::PelroLin.Interop.ResultMessageViewModel ProxyWrapping(global::IObservableModelProxy* A_0);
    }
}
