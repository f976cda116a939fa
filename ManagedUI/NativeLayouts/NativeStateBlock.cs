/*
 * Lays out a 64-byte native block in sequential order; releasing it passes its own address, cast
 * to a settings block, to the native destroy call.
 */
namespace NativeLayouts {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Size=64)]
[UnsafeValueType]
[NativeCppClass]
    public struct NativeStateBlock {

        private long m_Data;

        [SpecialName]
        public static unsafe void ReleaseNativeBlock(NativeStateBlock* pThis) {
            NativeMethods.DestroySettingsBlock((NativeSettingsBlock*)pThis);
        }
    }
}
