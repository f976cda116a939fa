using System.Runtime.InteropServices;

// The native helpers that the files of this part call, under their own names: each is one of the
// operations of Module1's core (see 003_ManagedUI/src/Module1.cs).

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
