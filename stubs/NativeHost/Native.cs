// Stand-in for the CAM engine's pointers (the host program, which is not rebuilt): every native
// type is one field, a handle to its HostModel, so one object may be seen through any of them.
using System;
using System.Runtime.InteropServices;

namespace NativeHost
{
    public static unsafe class Native
    {
        /// <summary>The pointer that the host hands to the interop layer for this object.</summary>
        public static T* Wrap<T>(HostModel model) where T : unmanaged
        {
            return model == null ? null : (T*)model.Pointer;
        }

        /// <summary>The object behind a pointer that Wrap gave.</summary>
        public static HostModel Of(void* pointer)
        {
            return pointer == null ? null : GCHandle.FromIntPtr(*(IntPtr*)pointer).Target as HostModel;
        }
    }
}
