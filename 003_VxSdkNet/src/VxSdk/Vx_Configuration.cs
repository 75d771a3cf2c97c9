/*
 * Declares two opaque value types for native interop, sized by StructLayout at 20 and 16 bytes.
 * Neither exposes members.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VxSdk
{
    //////////////////////////////////////////////////
    // ObjectCounter - implementation
    //////////////////////////////////////////////////

    [StructLayout(LayoutKind.Sequential, Size = 20)]
    [NativeCppClass]
    public struct VxObjectCounter
    {
        /// <summary>
        /// The int fills 4 of the 20 bytes, and the Size setting pads out the rest.
        /// </summary>
        private int _data;
    }

    //////////////////////////////////////////////////
    // ObjectZone - implementation
    //////////////////////////////////////////////////

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    public struct VxObjectZone
    {
        /// <summary>
        /// The long fills 8 of the 16 bytes, and the Size setting supplies the remainder.
        /// </summary>
        private long _data;
    }
}
