// The interop layer's own native objects, whose C++ half is not in the first commit: observers of the
// host and 64-byte wrappers of ProxyWrapping delegates hold a handle to the managed object that does
// their work (see Module1); the value blocks are 16-byte smart pointers like those of the handles.
using System;
using System.Runtime.InteropServices;

namespace Standard
{
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct NativeBlockAccess { private IntPtr m_Target; }
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct NativeHandleBlock { private IntPtr m_Target; }
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct NativeStruct { private IntPtr m_Target; }
}

namespace ManagedUI.Interop
{
    public struct CatalogItemReferenceObserverTarget { private IntPtr m_Target; }
    public struct CommonThreadingParametersObserverTarget { private IntPtr m_Target; }
    public struct ConnectionReferenceObserverTarget { private IntPtr m_Target; }
    public struct InsertAndDefinitionObserverTarget { private IntPtr m_Target; }
    public struct InsertDefinitionObserverTarget { private IntPtr m_Target; }
    public struct InsertDesignerObserverTarget { private IntPtr m_Target; }
    public struct CollectionNative { private IntPtr m_Target; }
    public struct NativeCollectionHandle { private IntPtr m_Target; }
    public struct NativeCollectionObserverImpl { private IntPtr m_Target; }
    public struct NativeModelObserver { private IntPtr m_Target; }
    public struct NativeModelObserver2 { private IntPtr m_Target; }
    public struct NativeModelObserverTarget { private IntPtr m_Target; }
    public struct NativeModelProxy { private IntPtr m_Target; }
    public struct NativeObserverImpl { private IntPtr m_Target; }
    public struct NativeResultMessageObserverImpl { private IntPtr m_Target; }
    public struct NativeSaveAsGeometryObserverImpl { private IntPtr m_Target; }
    public struct NativeTarget { private IntPtr m_Target; }
    public struct NativeTreeItemObserver { private IntPtr m_Target; }
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct NativeBlock64Content { private IntPtr m_Target; }
}

public struct DesignerManagerObserverTarget { private IntPtr m_Target; }
public struct MatingObserverTarget { private IntPtr m_Target; }
public struct TreeItemObserverTarget { private IntPtr m_Target; }
public struct ViewObserverTarget { private IntPtr m_Target; }
public struct NativeImporterRecord { private IntPtr m_Target; }
public struct NativeModelRecord { private IntPtr m_Target; }
public struct NativeSelectInsertObserver { private IntPtr m_Target; }
