using System.Runtime.InteropServices;

// The native helpers that the files call, under their own names: each is one of the operations of
// Module1's core (see Module1.cs).

internal static unsafe partial class Module1
{
    // Builds a new block around an object.
    public static T* ConstructWrappingHandle<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* ConstructBufferHolder<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* ConstructProxyWrapping<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* CreateBuffer<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* CreateValueBuffer<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* sli<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* wcg<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* wci<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* wck<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* wcm<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* wco<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* yfo<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* zbz<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);

    // Resets a block: it lets go of its object.
    public static void ReleaseEditableUpDirectionObserverPtr<T>(T* block) where T : unmanaged => Reset(block);
    public static void ReleaseEditableUpDirectionPtr<T>(T* block) where T : unmanaged => Reset(block);
    public static void ReleaseInsertAndDefinitionModalPtr<T>(T* block) where T : unmanaged => Reset(block);
    public static void ReleaseModelObserverPtr<T>(T* block) where T : unmanaged => Reset(block);
    public static void ReleaseValueCollectionObserverPtr<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetBuffer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetBufferHolder<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetCollectionObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetCommonThreadingObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetCommonThreadingParameters<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetConnectionReference<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetConnectionReferenceObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetDesignerParameters<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetDesignerParametersObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetDimensionHolder<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetEnumObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetItemList<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetItemReference<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetListObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetModelHandle<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetModelObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetNativeResetPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetNotifier<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetObserverHolder<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetObserverPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetProxyWrapping<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetRenderingModel<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetRenderingObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetSnapshotHolder<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetStandardSizeToolPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetThreadFormNative<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetToolAssemblyMatingObserverPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetToolAssemblyMatingPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetToolCoolantPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetToolSetupObserverPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetToolSetupPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetValueBuffer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetValuesObserver<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetWrappingHandle<T>(T* block) where T : unmanaged => Reset(block);
    public static void rql<T>(T* block) where T : unmanaged => Reset(block);
    public static void rqn<T>(T* block) where T : unmanaged => Reset(block);
    public static void rqs<T>(T* block) where T : unmanaged => Reset(block);
    public static void rqx<T>(T* block) where T : unmanaged => Reset(block);
    public static void rqz<T>(T* block) where T : unmanaged => Reset(block);
    public static void rzg<T>(T* block) where T : unmanaged => Reset(block);
    public static void rzl<T>(T* block) where T : unmanaged => Reset(block);
    public static void rzq<T>(T* block) where T : unmanaged => Reset(block);
    public static void rzs<T>(T* block) where T : unmanaged => Reset(block);
    public static void saa<T>(T* block) where T : unmanaged => Reset(block);
    public static void sac<T>(T* block) where T : unmanaged => Reset(block);
    public static void sag<T>(T* block) where T : unmanaged => Reset(block);
    public static void tnc<T>(T* block) where T : unmanaged => Reset(block);
    public static void tne<T>(T* block) where T : unmanaged => Reset(block);
    public static void tnj<T>(T* block) where T : unmanaged => Reset(block);
    public static void tpo<T>(T* block) where T : unmanaged => Reset(block);
    public static void tpq<T>(T* block) where T : unmanaged => Reset(block);
    public static void tpt<T>(T* block) where T : unmanaged => Reset(block);
    public static void tpv<T>(T* block) where T : unmanaged => Reset(block);
    public static void tpy<T>(T* block) where T : unmanaged => Reset(block);
    public static void tqa<T>(T* block) where T : unmanaged => Reset(block);
    public static void tqd<T>(T* block) where T : unmanaged => Reset(block);
    public static void tqf<T>(T* block) where T : unmanaged => Reset(block);
    public static void tqi<T>(T* block) where T : unmanaged => Reset(block);
    public static void tqk<T>(T* block) where T : unmanaged => Reset(block);
    public static void tvb<T>(T* block) where T : unmanaged => Reset(block);
    public static void tvf<T>(T* block) where T : unmanaged => Reset(block);
    public static void tvg<T>(T* block) where T : unmanaged => Reset(block);
    public static void ycx<T>(T* block) where T : unmanaged => Reset(block);
    public static void ydb<T>(T* block) where T : unmanaged => Reset(block);
    public static void ydd<T>(T* block) where T : unmanaged => Reset(block);
    public static void ydg<T>(T* block) where T : unmanaged => Reset(block);
    public static void yji<T>(T* block) where T : unmanaged => Reset(block);
    public static void yjk<T>(T* block) where T : unmanaged => Reset(block);
    public static void ylr<T>(T* block) where T : unmanaged => Reset(block);
    public static void ylt<T>(T* block) where T : unmanaged => Reset(block);
    public static void yoa<T>(T* block) where T : unmanaged => Reset(block);
    public static void yoc<T>(T* block) where T : unmanaged => Reset(block);
    public static void yza<T>(T* block) where T : unmanaged => Reset(block);
    public static void yze<T>(T* block) where T : unmanaged => Reset(block);
    public static void yzg<T>(T* block) where T : unmanaged => Reset(block);
    public static void yzl<T>(T* block) where T : unmanaged => Reset(block);

    // Lets a block hold another object.
    public static void ResetCollectionObserver<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void ResetModelObserver<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);

    // Releases an object of this layer: detaches an observer, drops a wrapped delegate.
    public static void DetachCollectionObserver<T>(T* value) where T : unmanaged => Release(value);
    public static void DetachObserver<T>(T* value) where T : unmanaged => Release(value);
    public static void DisconnectValueCollectionObserver<T>(T* value) where T : unmanaged => Release(value);
    public static void ReleaseNativeBlock<T>(T* value) where T : unmanaged => Release(value);
    public static void ReleaseStandardValues<T>(T* value) where T : unmanaged => Release(value);
    public static void rpr<T>(T* value) where T : unmanaged => Release(value);
    public static void rxq<T>(T* value) where T : unmanaged => Release(value);
    public static void rxu<T>(T* value) where T : unmanaged => Release(value);
    public static void teq<T>(T* value) where T : unmanaged => Release(value);
    public static void tgh<T>(T* value) where T : unmanaged => Release(value);
    public static void tgk<T>(T* value) where T : unmanaged => Release(value);
    public static void tgn<T>(T* value) where T : unmanaged => Release(value);
    public static void tgq<T>(T* value) where T : unmanaged => Release(value);
    public static void tgt<T>(T* value) where T : unmanaged => Release(value);
    public static void tgw<T>(T* value) where T : unmanaged => Release(value);
    public static void tit<T>(T* value) where T : unmanaged => Release(value);
    public static void yci<T>(T* value) where T : unmanaged => Release(value);
    public static void yeu<T>(T* value) where T : unmanaged => Release(value);
    public static void yyk<T>(T* value) where T : unmanaged => Release(value);

    // Frees a marshalled native buffer.
    public static void FreeMemory(void* memory) => NativeMemory.Free(memory);
}

internal static unsafe partial class NativeMethods
{
    // Resets a block: it lets go of its object.
    public static void ResetBlock16Int066<T>(T* block) where T : unmanaged => Module1.Reset(block);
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
    public static void ResetModelHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetModelObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetModelObserverHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetModelObserverSlot<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetNativeModel<T>(T* block) where T : unmanaged => Module1.Reset(block);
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
    public static void ResetValueObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetViewModelObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);

    // Releases an object of this layer: detaches an observer, drops a wrapped delegate.
    public static void DestroyNativeBlock642<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void DestroySettingsBlock<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void DetachCollectionObserver<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void DetachCornerTreatmentObserver<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void DetachGeometrySourceObserver<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void DetachShankStyleValuesObserver<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void DetachTapTipTreatmentValuesObserver<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void DetachValueObserver<T>(T* value) where T : unmanaged => Module1.Release(value);
    public static void ReleaseValueCollection<T>(T* value) where T : unmanaged => Module1.Release(value);
}

internal static unsafe partial class NativeModule
{
    // Resets a block: it lets go of its object.
    public static void ResetCollectionHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetModelHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetObserverHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetSegment<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetSegmentObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetToolItemConnection<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetToolItemConnectionObserver<T>(T* block) where T : unmanaged => Module1.Reset(block);

    // Releases an object of this layer: detaches an observer, drops a wrapped delegate.
    public static void DetachObserver<T>(T* value) where T : unmanaged => Module1.Release(value);
}

internal static unsafe partial class Module1
{
    // Builds a new block around an object.
    public static T* ConstructCollectionObserver<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* ihd<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* ihe<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* ipe<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);
    public static T* ipf<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Construct(block, value);

    // Resets a block: it lets go of its object.
    public static void ResetDesignerManagerPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetNativeModel<T>(T* block) where T : unmanaged => Reset(block);
    public static void ResetRecordPointer<T>(T* block) where T : unmanaged => Reset(block);
    public static void gip<T>(T* block) where T : unmanaged => Reset(block);
    public static void gox<T>(T* block) where T : unmanaged => Reset(block);
    public static void grh<T>(T* block) where T : unmanaged => Reset(block);
    public static void gtp<T>(T* block) where T : unmanaged => Reset(block);
    public static void hbc<T>(T* block) where T : unmanaged => Reset(block);
    public static void hbd<T>(T* block) where T : unmanaged => Reset(block);
    public static void hbe<T>(T* block) where T : unmanaged => Reset(block);
    public static void iby<T>(T* block) where T : unmanaged => Reset(block);
    public static void iea<T>(T* block) where T : unmanaged => Reset(block);
    public static void igr<T>(T* block) where T : unmanaged => Reset(block);
    public static void ilk<T>(T* block) where T : unmanaged => Reset(block);
    public static void iok<T>(T* block) where T : unmanaged => Reset(block);
    public static void iol<T>(T* block) where T : unmanaged => Reset(block);

    // Lets a block hold another object.
    public static void ConstructCollectionObserverPointer<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void ConstructValuePointer<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void ResetCollectionObserverPointer<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void ResetModelObserverPointer<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void ResetNativeHandleOwner<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void ResetTreeItemObserverPointer<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void gje<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void gpk<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void grp<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void hxt<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void icg<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void iej<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void ihf<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void ijh<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void ils<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void ipd<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void iru<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void itp<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void jil<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);
    public static void jqk<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Replace(block, value);

    // Releases an object of this layer: detaches an observer, drops a wrapped delegate.
    public static void ReleaseCollectionObserver<T>(T* value) where T : unmanaged => Release(value);
    public static void htb<T>(T* value) where T : unmanaged => Release(value);
    public static void ify<T>(T* value) where T : unmanaged => Release(value);
    public static void iin<T>(T* value) where T : unmanaged => Release(value);
    public static void ini<T>(T* value) where T : unmanaged => Release(value);

    // Frees a marshalled native buffer.
    public static void Deallocate(void* memory) => NativeMemory.Free(memory);
}

internal static unsafe partial class NativeMethods
{
    // Resets a block: it lets go of its object.
    public static void ResetResultMessage<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetSaveAsGeometryManager<T>(T* block) where T : unmanaged => Module1.Reset(block);

    // Lets a block hold another object.
    public static void ResetResultMessageObserver<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Module1.Replace(block, value);
    public static void ResetSaveAsGeometryObserver<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Module1.Replace(block, value);
}

internal static unsafe partial class NativeModule
{
    // Resets a block: it lets go of its object.
    public static void ResetSaveToLibraryManager<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetSelectInsertDefinitionManager<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetToolImporterHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);
    public static void ResetToolItemRecordHandle<T>(T* block) where T : unmanaged => Module1.Reset(block);

    // Lets a block hold another object.
    public static void ResetImporterObserverHandle<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Module1.Replace(block, value);
    public static void ResetModelObserverHandle<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Module1.Replace(block, value);
    public static void ResetSaveToLibraryObserver<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Module1.Replace(block, value);
    public static void ResetSelectInsertObserver<T, U>(T* block, U* value) where T : unmanaged where U : unmanaged => Module1.Replace(block, value);
}
