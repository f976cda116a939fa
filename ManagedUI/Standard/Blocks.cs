/*
 * Blittable 16-byte struct types in two families, NativeBlock16N and OpaqueBlock16_, laid out
 * identically with one private long in the first half. They carry no behavior. Each name exists so
 * that a pointer to one block kind is a different C# type from a pointer to another, and mixing
 * them needs an explicit cast.
 */
using System.Runtime.InteropServices;

namespace Standard
{
    // The 16-byte smart-pointer blocks that the handles point at: the first 8 bytes hold the object
    // pointer, the other 8 are never read by managed code.
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N01 { private long m_Storage; }
    /// <summary>
    /// Size = 16 makes sizeof report 16 although only 8 bytes are declared, so a pointer to one of
    /// these steps 16 bytes per element.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N02 { private long m_Storage; }
    /// <summary>
    /// Copying one by value copies all 16 bytes, the unnamed half included, and default zeroes both
    /// halves.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N04 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N05 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N06 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N07 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N12 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N13 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N14 { private long m_Storage; }
    /// <summary>
    /// m_Storage is private and nothing else is declared, so managed code reaches the contents only
    /// through pointer casts like those in the handle classes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N16 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N19 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N20 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N21 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N24 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N25 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N26 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N27 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N28 { private long m_Storage; }
    /// <summary>
    /// Sequential layout with a single field puts m_Storage at offset 0, which is where the handle
    /// classes read the object pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N29 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N30 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N31 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N32 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N33 { private long m_Storage; }
    /// <summary>
    /// Marshal.SizeOf also reports 16 for these, so a copy through the marshaller moves the full
    /// block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N34 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N35 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N39 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N40 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N41 { private long m_Storage; }
    /// <summary>
    /// A new block kind needs its own struct with the same attribute and single long field to keep
    /// this layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N42 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N43 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N44 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N45 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N50 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N51 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBlock16N52 { private long m_Storage; }
    /// <summary>
    /// The OpaqueBlock16_ family starts here; its layout matches the NativeBlock16N types exactly,
    /// so only the type name separates them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_06 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_07 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_08 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_10 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_16 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_17 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_18 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_19 { private long m_Storage; }
    /// <summary>
    /// A struct of this shape has no reference fields, so it can sit in unmanaged memory and be
    /// pointed at from unsafe code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_20 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_21 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_22 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_23 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_32 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_34 { private long m_Storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_35 { private long m_Storage; }
    /// <summary>
    /// The Size attribute, not the field, fixes the width; without it the type would shrink to 8
    /// bytes and every pointer step over these blocks would be off by half.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct OpaqueBlock16_36 { private long m_Storage; }
}
