using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.InteropServices;
using NativeHost;

/// <summary>
/// The interop layer's own native helpers, whose C++ half is not in the first commit. A 16-byte block
/// is a smart pointer: its first 8 bytes hold the object. An object that this layer made (an observer,
/// a wrapped ProxyWrapping delegate) is released when its block lets go of it; the host's own objects
/// are never released here, the host frees them.
/// </summary>
internal static unsafe partial class Module1
{
    public static void* AllocateMemory(ulong size) => NativeMemory.AllocZeroed((nuint)size);

    public static void delete(void* block, ulong size) => NativeMemory.Free(block);

    /// <summary>Builds a block around an object.</summary>
    internal static T* Construct<T>(T* block, void* value) where T : unmanaged
    {
        if (block != null)
            *(void**)block = value;
        return block;
    }

    /// <summary>A new block around an object: what a handle's constructor holds.</summary>
    internal static T* Block<T>(void* value) where T : unmanaged => Construct((T*)AllocateMemory(16ul), value);

    /// <summary>Lets the block hold another object; the one it held is released.</summary>
    internal static void Replace<T>(T* block, void* value) where T : unmanaged
    {
        if (block == null)
            return;
        void* old = *(void**)block;
        *(void**)block = value;
        if (old != value)
            Release(old);
    }

    internal static void Reset<T>(T* block) where T : unmanaged => Replace(block, null);

    /// <summary>What a handle's release methods do: reset, free the block, null the pointer.</summary>
    internal static void Free<T>(ref T* block) where T : unmanaged
    {
        Reset(block);
        NativeMemory.Free(block);
        block = null;
    }

    /// <summary>
    /// Releases an object of this layer once: an observer is detached from the host, a wrapped
    /// delegate is dropped. Its 8 bytes stay, zeroed, so a second release does nothing.
    /// </summary>
    internal static void Release(void* value)
    {
        if (value == null || *(IntPtr*)value == IntPtr.Zero)
            return;
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)value);
        if (handle.Target is HostModel)
            return;
        *(IntPtr*)value = IntPtr.Zero;
        (handle.Target as IDisposable)?.Dispose();
        handle.Free();
    }

    /// <summary>A managed object of this layer at a native address of T's size.</summary>
    internal static T* Wrap<T>(object target) where T : unmanaged
    {
        IntPtr* pointer = (IntPtr*)NativeMemory.AllocZeroed((nuint)Math.Max(sizeof(T), sizeof(IntPtr)));
        *pointer = GCHandle.ToIntPtr(GCHandle.Alloc(target));
        return (T*)pointer;
    }

    /// <summary>A new observer of a host object: each change of one of its values is passed on by name.</summary>
    internal static T* Observe<T>(void* model, Action<string> changed) where T : unmanaged
        => Wrap<T>(new ModelObserver(Native.Of(model), changed));

    /// <summary>
    /// A new observer of a host list that keeps items in step with it: one item per host object, made
    /// by the delegate that the wrapping block holds, disposed when the host removes its object.
    /// </summary>
    internal static T* ObserveItems<T, TItem>(void* collection, void* wrapping, IList<TItem> items) where T : unmanaged
        => Wrap<T>(new ItemsObserver<TItem>(Native.Of(collection).Items, wrapping, items));

    /// <summary>What a host list of values passes on: one element, in a value block that lives for the call.</summary>
    internal delegate void ValuePassing<TValue>(TValue* spValue) where TValue : unmanaged;

    /// <summary>
    /// A new observer of the host list of values of that name (the model's child of that name): each
    /// element already there or added is passed to added, each removed to removed.
    /// </summary>
    internal static T* ObserveValues<T, TValue>(void* model, string name, ValuePassing<TValue> added, ValuePassing<TValue> removed) where T : unmanaged where TValue : unmanaged
        => Wrap<T>(new ValuesObserver<TValue>(Native.Of(model).Child(name).Items, added, removed));

    private sealed class ModelObserver : IDisposable
    {
        private readonly HostModel m_Model;
        private readonly Action<string> m_Changed;

        public ModelObserver(HostModel model, Action<string> changed)
        {
            m_Model = model;
            m_Changed = changed;
            m_Model.Changed += m_Changed;
        }

        public void Dispose() => m_Model.Changed -= m_Changed;
    }

    private sealed class ValuesObserver<TValue> : IDisposable where TValue : unmanaged
    {
        private readonly ObservableCollection<HostModel> m_Source;
        private readonly ValuePassing<TValue> m_Added;
        private readonly ValuePassing<TValue> m_Removed;
        private List<HostModel> m_Values = new List<HostModel>();

        public ValuesObserver(ObservableCollection<HostModel> source, ValuePassing<TValue> added, ValuePassing<TValue> removed)
        {
            m_Source = source;
            m_Added = added;
            m_Removed = removed;
            OnSourceChanged(null, null);
            m_Source.CollectionChanged += OnSourceChanged;
        }

        public void Dispose() => m_Source.CollectionChanged -= OnSourceChanged;

        private void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            List<HostModel> values = new List<HostModel>(m_Source);
            foreach (HostModel value in m_Values)
                if (!values.Contains(value))
                    Pass(m_Removed, value);
            foreach (HostModel value in values)
                if (!m_Values.Contains(value))
                    Pass(m_Added, value);
            m_Values = values;
        }

        private static void Pass(ValuePassing<TValue> passing, HostModel value)
        {
            TValue* spValue = Block<TValue>(Native.Wrap<IObservableModelProxy>(value));
            try
            {
                passing(spValue);
            }
            finally
            {
                Free(ref spValue);
            }
        }
    }

    private sealed class ItemsObserver<TItem> : IDisposable
    {
        private readonly IList<HostModel> m_Source;
        private readonly void* m_Wrapping;
        private readonly IList<TItem> m_Items;

        public ItemsObserver(IList<HostModel> source, void* wrapping, IList<TItem> items)
        {
            m_Source = source;
            m_Wrapping = wrapping;
            m_Items = items;
            // What the host holds already is no change: it is filled in without notifications, as
            // the collection's observer handle, which its change handler reads, is not set yet.
            if (items is Collection<TItem>)
                m_Items = (IList<TItem>)typeof(Collection<TItem>).GetProperty("Items", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(items);
            Fill();
            m_Items = items;
            ((INotifyCollectionChanged)m_Source).CollectionChanged += OnSourceChanged;
        }

        public void Dispose() => ((INotifyCollectionChanged)m_Source).CollectionChanged -= OnSourceChanged;

        private void Fill()
        {
            for (int index = 0; index < m_Source.Count; index++)
                m_Items.Insert(index, Item(m_Source[index]));
        }

        private TItem Item(HostModel model)
        {
            IntPtr handle = *(IntPtr*)m_Wrapping;
            Delegate wrapping = handle == IntPtr.Zero ? null : (Delegate)GCHandle.FromIntPtr(handle).Target;
            if (wrapping == null)
                return default;
            try
            {
                return (TItem)wrapping.DynamicInvoke(Pointer.Box(Native.Wrap<IObservableModelProxy>(model), typeof(IObservableModelProxy*)));
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private void Remove(int index)
        {
            TItem item = m_Items[index];
            m_Items.RemoveAt(index);
            (item as IDisposable)?.Dispose();
        }

        private void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                while (m_Items.Count > 0)
                    Remove(m_Items.Count - 1);
                Fill();
                return;
            }
            for (int i = 0; e.OldItems != null && i < e.OldItems.Count; i++)
                Remove(e.OldStartingIndex);
            for (int i = 0; e.NewItems != null && i < e.NewItems.Count; i++)
                m_Items.Insert(e.NewStartingIndex + i, Item((HostModel)e.NewItems[i]));
        }
    }
}
