/*
 * A 64-byte native layout whose storage starts with one long; DestroyNative hands the buffer to
 * Module1.Release.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace NativeLayouts;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 64)]
[UnsafeValueType]
public struct NativeBuffer64
{
    private long m_Storage;

    [SpecialName]
    public static unsafe void DestroyNative(NativeBuffer64* buffer)
    {
        Module1.Release((biz*)buffer);
    }
}
