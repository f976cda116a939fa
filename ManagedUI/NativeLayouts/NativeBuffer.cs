/*
 * A 64-byte sequential layout with one declared field; ReleaseBlock passes its address on as a
 * NativeBlock.
 */
using System.Runtime.InteropServices;

namespace NativeLayouts
{
	[StructLayout(LayoutKind.Sequential, Size = 64)]
	public struct NativeBuffer
	{
		private long m_Storage;

		public static unsafe void ReleaseBlock(NativeBuffer* buffer)
		{
			global::Module1.ReleaseNativeBlock((global::NativeBlock*)buffer);
		}
	}
}
