/*
 * Small owning wrappers, one for each kind of native object. Each keeps a pointer to a native
 * block obtained from Module1, gives access to the object stored in that block, and frees the
 * block on Dispose. The accessors read the block's first pointer-sized slot, so callers see its
 * current contents rather than a cached copy. reset asks Module1 to release or clear the held
 * object while the block stays allocated, and Module1.Free releases the block itself. The view
 * model bases create these handles in their constructors and dispose them last.
 */
using System;

/// Owns a native catalog item reference.
public sealed partial class CatalogItemReferenceHandle : IDisposable
{
    /// <summary>
    /// The block that holds the reference pointer, as returned by Module1.Block.
    /// </summary>
    private unsafe NativeLayouts.ItemReferenceBlock* pPtr;

    public unsafe ICatalogItemReference* GetReference()
    {
        // Treats the block as a pointer to a pointer and returns the interface pointer stored
        // there.
        return *(ICatalogItemReference**)pPtr;
    }

    /// <summary>
    /// Same read as GetReference.
    /// </summary>
    public unsafe ICatalogItemReference* op_MemberSelection()
    {
        return *(ICatalogItemReference**)pPtr;
    }

    /// <summary>
    /// Called by CatalogItemReferenceModelBase after its destroyers and before the handle is
    /// disposed.
    /// </summary>
    public unsafe void reset()
    {
        Module1.ResetItemReference(pPtr);
    }

    /// <summary>
    /// Both branches free the block the same way, so the memory is released whichever path is
    /// taken.
    /// </summary>
    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            OnDispose();
        }
        else
        {
            OnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public unsafe CatalogItemReferenceHandle(ICatalogItemReference* p) => pPtr = Module1.Block<NativeLayouts.ItemReferenceBlock>(p);
    /// <summary>
    /// Module1.Free takes the field by reference, so freeing can also update the stored pointer.
    /// </summary>
    private unsafe void OnDispose() => Module1.Free(ref pPtr);
    private unsafe void OnFinalize() => Module1.Free(ref pPtr);
}

/// Owns the native observer of a catalog item reference.
public sealed partial class CatalogItemReferenceCollectionHandle : IDisposable
{
    private unsafe NativeLayouts.Block16Int061* pPtr;

    public unsafe void reset()
    {
        // Clears the observer; the block itself stays allocated until Dispose.
        Module1.ResetModelObserver(pPtr);
    }

    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            OnDispose();
        }
        else
        {
            OnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Takes an untyped pointer because it receives the result of Module1.Observe directly.
    /// </summary>
    public unsafe CatalogItemReferenceCollectionHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int061>(p);
    private unsafe void OnDispose() => Module1.Free(ref pPtr);
    private unsafe void OnFinalize() => Module1.Free(ref pPtr);
}

/// Owns a native catalog item list.
public sealed partial class CatalogItemListHandle : IDisposable
{
    private unsafe NativeLayouts.ItemListBlock* pPtr;

    public unsafe Cnc.Tool.Applets.Observable.ICatalogItemList* GetItemList()
    {
        // Returns the list pointer stored in the block's first slot.
        return *(Cnc.Tool.Applets.Observable.ICatalogItemList**)pPtr;
    }

    public unsafe Cnc.Tool.Applets.Observable.ICatalogItemList* op_MemberSelection()
    {
        return *(Cnc.Tool.Applets.Observable.ICatalogItemList**)pPtr;
    }

    public unsafe void reset()
    {
        // Called from CatalogItemListModelBase.DestroyModel after every destroyer has run.
        Module1.ResetItemList(pPtr);
    }

    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            OnDispose();
        }
        else
        {
            OnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public unsafe CatalogItemListHandle(Cnc.Tool.Applets.Observable.ICatalogItemList* p) => pPtr = Module1.Block<NativeLayouts.ItemListBlock>(p);
    private unsafe void OnDispose() => Module1.Free(ref pPtr);
    private unsafe void OnFinalize() => Module1.Free(ref pPtr);
}

/// Owns the native observer of a catalog item list.
public sealed partial class CatalogItemListObserverHandle : IDisposable
{
    private unsafe NativeLayouts.Block16Int055* pPtr;

    public unsafe void reset()
    {
        Module1.ResetListObserver(pPtr);
    }

    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            OnDispose();
        }
        else
        {
            OnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Takes the untyped pointer that Module1.Observe returns for a list.
    /// </summary>
    public unsafe CatalogItemListObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int055>(p);
    private unsafe void OnDispose() => Module1.Free(ref pPtr);
    private unsafe void OnFinalize() => Module1.Free(ref pPtr);
}

/// Owns the native proxy wrapping block of a collection.
public sealed partial class ProxyWrappingHandle : IDisposable
{
    /// <summary>
    /// A 16-byte block that the constructor below builds in place.
    /// </summary>
    private unsafe NativeLayouts.Block16Int093* pPtr;

    public unsafe NativeLayouts.NativeBlock* GetBlock()
    {
        // Returns the wrapping block that the collection passes to ObserveItems.
        return *(NativeLayouts.NativeBlock**)pPtr;
    }

    public unsafe void reset()
    {
        // Called first in the collection's Dispose, so the wrapping is reset before the factory
        // delegate is dropped.
        Module1.ResetProxyWrapping(pPtr);
    }

    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            OnDispose();
        }
        else
        {
            OnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public unsafe ProxyWrappingHandle(NativeLayouts.NativeBlock* block)
    {
        // Allocates 16 bytes, the same size handed to Module1.delete if construction fails.
        NativeLayouts.Block16Int093* memory = (NativeLayouts.Block16Int093*)Module1.AllocateMemory(16ul);
        // Stays false until construction returns, so the finally block can tell a throw apart from
        // success.
        bool constructed = false;
        NativeLayouts.Block16Int093* result;
        try
        {
            // If allocation gives null, nothing is constructed and pPtr ends up null.
            if (memory != null)
            {
                result = Module1.ConstructProxyWrapping(memory, block);
            }
            else
            {
                result = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                // Runs only when ConstructProxyWrapping threw: the raw memory is returned with the
                // size it was allocated with, and the exception leaves the constructor.
                Module1.delete(memory, 16ul);
            }
        }
        pPtr = result;
    }

    private unsafe void OnDispose() => Module1.Free(ref pPtr);
    private unsafe void OnFinalize() => Module1.Free(ref pPtr);
}

/// Owns the native observer of a collection.
public sealed partial class CollectionObserverHandle : IDisposable
{
    private unsafe NativeLayouts.Block16Int003* pPtr;

    public unsafe ManagedUI.Interop.NativeCollectionObserver* GetObserver()
    {
        // The collection's OnCollectionChanged reads this to decide whether to pass events on.
        return *(ManagedUI.Interop.NativeCollectionObserver**)pPtr;
    }

    public unsafe ManagedUI.Interop.NativeCollectionObserver* op_MemberSelection()
    {
        return *(ManagedUI.Interop.NativeCollectionObserver**)pPtr;
    }

    public unsafe void reset()
    {
        // Called after Module1.DetachCollectionObserver has been given the observer pointer.
        Module1.ResetCollectionObserver(pPtr);
    }

    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            OnDispose();
        }
        else
        {
            OnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Wraps the observer pointer returned by Module1.ObserveItems.
    /// </summary>
    public unsafe CollectionObserverHandle(ManagedUI.Interop.NativeCollectionObserver* p) => pPtr = Module1.Block<NativeLayouts.Block16Int003>(p);
    private unsafe void OnDispose() => Module1.Free(ref pPtr);
    private unsafe void OnFinalize() => Module1.Free(ref pPtr);
}

/// Owns a native editable catalog item list.
public sealed partial class EditableCatalogItemListHandle : IDisposable
{
    /// <summary>
    /// The block holding the editable list pointer; only op_MemberSelection reads it.
    /// </summary>
    private unsafe NativeLayouts.NullableHandle* pPtr;

    public unsafe Cnc.Tool.Applets.Observable.IEditableCatalogItemList* op_MemberSelection()
    {
        return *(Cnc.Tool.Applets.Observable.IEditableCatalogItemList**)pPtr;
    }

    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            OnDispose();
        }
        else
        {
            OnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Unlike the other list handles, this one has no reset.
    /// </summary>
    public unsafe EditableCatalogItemListHandle(Cnc.Tool.Applets.Observable.IEditableCatalogItemList* p) => pPtr = Module1.Block<NativeLayouts.NullableHandle>(p);
    private unsafe void OnDispose() => Module1.Free(ref pPtr);
    private unsafe void OnFinalize() => Module1.Free(ref pPtr);
}

/// Owns a native catalog manufacturer list.
public sealed partial class CatalogManufacturerListHandle : IDisposable
{
    /// <summary>
    /// The block holding the manufacturer list pointer, which CatalogManufacturerListViewModel owns
    /// alongside its base's handle.
    /// </summary>
    private unsafe NativeLayouts.FlagSlot* pPtr;

    public unsafe Cnc.Tool.Applets.Observable.ICatalogManufacturerList* op_MemberSelection()
    {
        return *(Cnc.Tool.Applets.Observable.ICatalogManufacturerList**)pPtr;
    }

    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            OnDispose();
        }
        else
        {
            OnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// CatalogManufacturerListViewModel frees this handle after its base's Dispose.
    /// </summary>
    public unsafe CatalogManufacturerListHandle(Cnc.Tool.Applets.Observable.ICatalogManufacturerList* p) => pPtr = Module1.Block<NativeLayouts.FlagSlot>(p);
    private unsafe void OnDispose() => Module1.Free(ref pPtr);
    private unsafe void OnFinalize() => Module1.Free(ref pPtr);
}
