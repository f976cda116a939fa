// The interop layer's own native objects, whose C++ half is not in the first commit: observers of the
// host and 64-byte wrappers of ProxyWrapping delegates hold a handle to the managed object that does
// their work (see Module1); the value blocks are 16-byte smart pointers like those of the handles.
using System;
using System.Runtime.InteropServices;

namespace NativeLayouts
{
    /// <summary>
    /// Struct types that give each native object its own managed pointer type; none is meant to be
    /// read field by field. Where StructLayout sets a Size, sizeof and pointer arithmetic over the
    /// type step by exactly that many bytes, 64 or 16, though only the first field is named and it
    /// stays private. The handle classes reach the contents by reading the first word of a block
    /// and casting it to another of these pointer types, as PointStyleValuesObserverHandle turns a
    /// block's first 8 bytes into a NativeValueList pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct MillDesignerRefA { private IntPtr m_Target; }
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct MillDesignerRefB { private IntPtr m_Target; }
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct MillDesignerRefC { private IntPtr m_Target; }
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct MillDesignerRefD { private IntPtr m_Target; }
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct MillDesignerRefE { private IntPtr m_Target; }
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct MillDesignerRefF { private IntPtr m_Target; }
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct MillDesignerRefG { private IntPtr m_Target; }
    /// <summary>
    /// NativeWrappedProxy is the same 64-byte size as the MillDesignerRef types, but sharing a size
    /// does not make their pointers interchangeable: C# turns a pointer of one struct type into
    /// another only through an explicit cast.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct NativeWrappedProxy { private IntPtr m_Target; }
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct NativeBlock { private IntPtr m_Target; }
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct NativeSettingsBlock { private IntPtr m_Target; }
    /// <summary>
    /// From here the types reserve 16 bytes and name only their first 8 as a long; copying one by
    /// value, or zeroing it with default, covers all 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct CollectionValueBlock { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeCornerTreatmentValue { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeGeometrySourceValue { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeValue { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeValueHandle { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeValuePointer { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct ShankStyleNativeValue { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct TapTipTreatmentNativeValue { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct UpDirectionSharedPtr { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct ValueNative { private long m_Storage; }
}

namespace ManagedUI.Interop
{
    /// <summary>
    /// These carry no StructLayout, so they take C#'s default sequential layout and are exactly one
    /// pointer wide; they serve only as the pointee type of typed unmanaged pointers, such as the
    /// NativeValueList* that PointStyleValuesObserverHandle returns.
    /// </summary>
    public struct InsertDefinitionCollectionObserver { private IntPtr m_Target; }
    public struct CollectionObserver { private IntPtr m_Target; }
    public struct CornerTreatmentNativeProxy { private IntPtr m_Target; }
    public struct GeometrySourceNativeProxy { private IntPtr m_Target; }
    public struct ManagedHandleI { private IntPtr m_Target; }
    public struct ManagedHandleJ { private IntPtr m_Target; }
    public struct ManagedHandleK { private IntPtr m_Target; }
    public struct ManagedHandleL { private IntPtr m_Target; }
    public struct ManagedHandleM { private IntPtr m_Target; }
    public struct ManagedHandleN { private IntPtr m_Target; }
    public struct ManagedHandleO { private IntPtr m_Target; }
    public struct NativeCollectionObserver { private IntPtr m_Target; }
    public struct NativeCollectionProxyObserver { private IntPtr m_Target; }
    public struct NativeResultCollection { private IntPtr m_Target; }
    public struct NativeValueCollection { private IntPtr m_Target; }
    public struct NativeValueCollection2 { private IntPtr m_Target; }
    public struct NativeValueList { private IntPtr m_Target; }
    public struct NativeValueObserver { private IntPtr m_Target; }
    public struct NativeValueSetView { private IntPtr m_Target; }
    public struct ShankStyleNativeTarget { private IntPtr m_Target; }
    public struct TapTipTreatmentNativeValues { private IntPtr m_Target; }
    public struct ValueCollectionObserver { private IntPtr m_Target; }
    public struct ValueListNative { private IntPtr m_Target; }
}

/// <summary>
/// Declared in the global namespace, so code anywhere can name them without a using directive.
/// </summary>
public struct ModelProxy { private IntPtr m_Target; }
public struct NativeEnumValues { private IntPtr m_Target; }
public struct NativeValuesCollection { private IntPtr m_Target; }
[StructLayout(LayoutKind.Sequential, Size = 64)] public struct NativeValue64 { private IntPtr m_Target; }
/// <summary>
/// A separate type from NativeLayouts.NativeBlock with the same 64-byte size; which one an
/// unqualified NativeBlock means depends on the namespace and using directives of the code that
/// names it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)] public struct NativeBlock { private IntPtr m_Target; }
[StructLayout(LayoutKind.Sequential, Size = 64)] public struct biz { private IntPtr m_Target; }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativePointStyle { private long m_Storage; }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeThreadFormValue { private long m_Storage; }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeCollectionValue { private long m_Storage; }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct SharedValue { private long m_Storage; }
