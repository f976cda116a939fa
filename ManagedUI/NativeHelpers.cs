/*
 * Gives Module1, NativeMethods and NativeModule many named helpers, each forwarding to one of four
 * Module1 block operations. Construct writes a pointer into an empty block, Reset clears a block
 * and releases its old object, Replace swaps in a new object and releases the old one, and Release
 * disposes a held object directly. Deallocate and FreeMemory only free raw memory.
 */
using System.Runtime.InteropServices;

// The native helpers that the files call, under their own names: each is one of the operations of
// Module1's core (see Module1.cs).

internal static unsafe partial class Module1
{
    // Builds a new block around an object.
    public static T* ConstructBufferHolder<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    /// <summary>
    /// Construct writes the value into the first 8 bytes without looking at what was there, so
    /// nothing held before is released; call it only on a fresh zeroed block, such as one from
    /// AllocateMemory(16), or on one already reset.
    /// </summary>
    public static T* ConstructCollectionObserver<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    /// <summary>
    /// For a wrapping block the value is an address from Wrap whose 8 bytes hold a GCHandle to the
    /// delegate, and an ItemsObserver reads that handle each time it makes an item.
    /// </summary>
    public static T* ConstructProxyWrapping<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* ConstructWrappingHandle<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    /// <summary>
    /// T and U only type the pointers and no size is checked, so the block must have room for at
    /// least one pointer.
    /// </summary>
    public static T* CreateBuffer<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    /// <summary>
    /// A null block is returned as null and nothing is written.
    /// </summary>
    public static T* CreateValueBuffer<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);

    // Resets a block: it lets go of its object.
    public static void ReleaseEditableUpDirectionObserverPtr<T>(T* block) where T : unmanaged => Reset(block);
    /// <summary>
    /// Reset is Replace with null: the block stays allocated and holds null afterwards, so a later
    /// Construct or Replace can fill it again.
    /// </summary>
    public static void ReleaseEditableUpDirectionPtr<T>(T* block) where T : unmanaged => Reset(block);
    public static void ReleaseInsertAndDefinitionModalPtr<T>(T* block) where T : unmanaged => Reset(block);
    /// <summary>
    /// For an observer made by Observe, the release disposes the ModelObserver, which removes its
    /// handler from the host model's Changed event, and then frees its GCHandle.
    /// </summary>
    public static void ReleaseModelObserverPtr<T>(T* block) where T : unmanaged => Reset(block);
    public static void ReleaseValueCollectionObserverPtr<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetBuffer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetBufferHolder<T>(T* block) where T : unmanaged => Reset(block);
    /// <summary>
    /// For a list observer from ObserveItems, only the subscription to the host list ends, and the
    /// items it already made stay in their list undisposed.
    /// </summary>
    public static void ResetCollectionObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetCommonThreadingObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetCommonThreadingParameters<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetConnectionReference<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetConnectionReferenceObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetDesignerManagerPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetDesignerParameters<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetDesignerParametersObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetDimensionHolder<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetEnumObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetItemList<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetItemReference<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetListObserver<T>(T* block) where T : unmanaged => Reset(block);
    /// <summary>
    /// If the held address's GCHandle targets a HostModel, Release returns at once: the block is
    /// cleared, but the host object is neither disposed nor freed.
    /// </summary>
    public static void ResetModelHandle<T>(T* block) where T : unmanaged => Reset(block);
    /// <summary>
    /// Resetting a model's block does not stop that model's observer, which keeps its own HostModel
    /// reference; only resetting or replacing the observer's block unsubscribes it.
    /// </summary>
    public static void ResetModelObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetNativeModel<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetNativeResetPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetNotifier<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetObserverHolder<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetObserverPointer<T>(T* block) where T : unmanaged => Reset(block);
    /// <summary>
    /// Once the wrapped delegate's 8 bytes are zeroed, an ItemsObserver reading that address
    /// returns default for each new host object instead of calling the delegate.
    /// </summary>
    public static void ResetProxyWrapping<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetRecordPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetRenderingModel<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetRenderingObserver<T>(T* block) where T : unmanaged => Reset(block);
    /// <summary>
    /// A second call finds null already held (old equals value) and releases nothing.
    /// </summary>
    public static void ResetSnapshotHolder<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetStandardSizeToolPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetThreadFormNative<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetToolAssemblyMatingObserverPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetToolAssemblyMatingPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetToolCoolantPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetToolSetupObserverPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetToolSetupPointer<T>(T* block) where T : unmanaged => Reset(block);
    /// <summary>
    /// Release zeroes the object's 8 bytes before disposing it, so a Release that reaches the same
    /// address again, during or after that Dispose, returns at once.
    /// </summary>
    public static void ResetValueBuffer<T>(T* block) where T : unmanaged => Reset(block);
    /// <summary>
    /// A values observer only unsubscribes from its host list, and the values it passed to added
    /// get no matching removed call.
    /// </summary>
    public static void ResetValuesObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetWrappingHandle<T>(T* block) where T : unmanaged => Reset(block);

    // Lets a block hold another object.
    public static void ConstructCollectionObserverPointer<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    /// <summary>
    /// Despite the Construct name, this uses Replace: any object the block held before is released
    /// once the new pointer is stored.
    /// </summary>
    public static void ConstructValuePointer<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    /// <summary>
    /// This two-argument overload sits beside the one-argument ResetCollectionObserver above; that
    /// one clears the block, this one stores value in it.
    /// </summary>
    public static void ResetCollectionObserver<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void ResetCollectionObserverPointer<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    /// <summary>
    /// Example: the block holds observer A; passing B stores B, then disposes A and frees its
    /// GCHandle, and passing B again afterwards releases nothing.
    /// </summary>
    public static void ResetModelObserver<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void ResetModelObserverPointer<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    /// <summary>
    /// A null block is ignored entirely, and the value passed is not released either.
    /// </summary>
    public static void ResetNativeHandleOwner<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void ResetTreeItemObserverPointer<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);

    // Releases an object of this layer: detaches an observer, drops a wrapped delegate.
    public static void DetachCollectionObserver<T>(T* value) where T : unmanaged => Release(value);
    /// <summary>
    /// These take the held object's address, not its block, so the block still points at it
    /// afterwards, and a later Reset of that block finds the 8 bytes zero and does nothing more.
    /// </summary>
    public static void DetachObserver<T>(T* value) where T : unmanaged => Release(value);
    public static void DisconnectValueCollectionObserver<T>(T* value) where T : unmanaged => Release(value);
    public static void ReleaseCollectionObserver<T>(T* value) where T : unmanaged => Release(value);
    /// <summary>
    /// A null address, or one whose first 8 bytes are zero, returns at once, so an address already
    /// released can be passed again.
    /// </summary>
    public static void ReleaseNativeBlock<T>(T* value) where T : unmanaged => Release(value);
    /// <summary>
    /// If the object's Dispose throws, the exception leaves this call with the 8 bytes already
    /// zeroed, so a later Release of that address does nothing.
    /// </summary>
    public static void ReleaseStandardValues<T>(T* value) where T : unmanaged => Release(value);

    // Frees a marshalled native buffer.
    public static void Deallocate(void* memory) => NativeMemory.Free(memory);
    /// <summary>
    /// Unlike Free, these neither reset a block's held object nor null the caller's pointer; use
    /// them only on memory from NativeMemory, such as AllocateMemory's, and note that a null
    /// argument does nothing.
    /// </summary>
    public static void FreeMemory(void* memory) => NativeMemory.Free(memory);
}

internal static unsafe partial class NativeMethods
{
    // Resets a block: it lets go of its object.
    public static void ResetBlock16Int066<T>(T* block) where T : unmanaged => Module1.Reset(block);
    /// <summary>
    /// NativeMethods forwards to the same Module1.Reset, so a block can be cleared through either
    /// class with one effect.
    /// </summary>
    public static void ResetBlock16Int069<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetCollectionObserverSlot<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetConnection<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetCornerTreatmentModel<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetCornerTreatmentObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetCustomGeometryAccessor<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetCustomGeometryObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetGeometrySourceObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetGeometryTabSlot<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetHelixTypeAccessor<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetHelixTypeObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetHolderDesignerManagerPointer<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetInsertDefinitionReferencePointer<T>(T* block) where T : unmanaged => Module1.Reset(block);
    /// <summary>
    /// Has the same effect as Module1.ResetModelHandle and NativeModule.ResetModelHandle; callers
    /// pick a class, not a behaviour.
    /// </summary>
    public static void ResetModelHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetModelObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetModelObserverHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetModelObserverSlot<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetNativeModel<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetResultMessage<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetSaveAsGeometryManager<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetShankStyleModel<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetShankStyleObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetShankStyleValuesPointer<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetTapTipTreatmentHandlePointer<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetTapTipTreatmentPointer<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetTapTipTreatmentValuesPointer<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetTaperStyleObserverSlot<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetTaperStyleSlot<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetToolImporterHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetToolItemCollectionHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetToolItemObserverHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetToolItemRecordHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetUnitSystem<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetUnitSystemObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);
    /// <summary>
    /// A value block passed to added or removed lives only for that call, since Pass frees it right
    /// after, so a values observer's callback must not keep it.
    /// </summary>
    public static void ResetValueObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);
    /// <summary>
    /// Reset reads the old pointer and, if it is non-null, reads its first 8 bytes as a GCHandle
    /// value, so any held address must start with zero or a GCHandle value.
    /// </summary>
    public static void ResetViewModelObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);

    // Releases an object of this layer: detaches an observer, drops a wrapped delegate.
    public static void DestroyNativeBlock642<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void DestroySettingsBlock<T>(T* value) where T : unmanaged => Module1.Release(value);
    /// <summary>
    /// ToolItemRecordProxy.Dispose detaches its observer, resets that block and only then disposes
    /// each record, since detaching leaves the records in place.
    /// </summary>
    public static void DetachCollectionObserver<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void DetachCornerTreatmentObserver<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void DetachGeometrySourceObserver<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void DetachShankStyleValuesObserver<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void DetachTapTipTreatmentValuesObserver<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void DetachValueObserver<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void ReleaseValueCollection<T>(T* value) where T : unmanaged => Module1.Release(value);

    // Lets a block hold another object.
    public static void ResetResultMessageObserver<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Module1.Replace(block, value);
    /// <summary>
    /// Replace on an observer block stores the new observer before unsubscribing the old one, so if
    /// both were made by Observe, both are subscribed for that moment.
    /// </summary>
    public static void ResetSaveAsGeometryObserver<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Module1.Replace(block, value);
}

internal static unsafe partial class NativeModule
{
    // Resets a block: it lets go of its object.
    public static void ResetCollectionHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    /// <summary>
    /// NativeModule is a third home for the same operations; its ResetToolImporterHandle and
    /// ResetToolItemRecordHandle match the NativeMethods helpers of those names.
    /// </summary>
    public static void ResetModelHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetObserverHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetSaveToLibraryManager<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetSegment<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetSegmentObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetSelectInsertDefinitionManager<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetToolImporterHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetToolItemConnection<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetToolItemConnectionObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetToolItemRecordHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);

    // Releases an object of this layer: detaches an observer, drops a wrapped delegate.
    public static void DetachObserver<T>(T* value) where T : unmanaged => Module1.Release(value);

    // Lets a block hold another object.
    public static void ResetImporterObserverHandle<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Module1.Replace(block, value);
    /// <summary>
    /// Passing null here clears the block like Reset does, releasing the old observer.
    /// </summary>
    public static void ResetModelObserverHandle<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Module1.Replace(block, value);
    public static void ResetSaveToLibraryObserver<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Module1.Replace(block, value);
    /// <summary>
    /// Passing the observer already held does nothing, so repeating a call with the same pointer
    /// changes nothing.
    /// </summary>
    public static void ResetSelectInsertObserver<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Module1.Replace(block, value);
}
