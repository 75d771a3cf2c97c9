/*
 * Thin readers and an allocator over the native SDK. Each string reader hands its buffer to
 * NativeMethods.Read, FromVxSdkTime parses that text as UTC, and Allocate and Free pair
 * AllocHGlobal with FreeHGlobal.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
    /// <summary>
    /// Reads the native SDK's fixed text buffers: strings as UTF-8, times as UTC text.
    /// </summary>
    internal static unsafe class Strings
    {
        public static string FromUnsignedFixedBuffer(sbyte* buffer)
        {
            return NativeMethods.Read(buffer);
        }
    }

    internal static unsafe class Structs
    {
        /// <summary>An empty buffer gives DateTime.MinValue.</summary>
        public static DateTime FromVxSdkTime(sbyte* buffer)
        {
            var text = NativeMethods.Read(buffer);
            // AssumeUniversal reads text without an offset as UTC, and AdjustToUniversal keeps the
            // result in UTC, so the returned Kind is Utc with the clock time unchanged.
            return text.Length == 0 ? DateTime.MinValue : DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }
    }

    internal static unsafe class VxMarshal
    {
        public static string ConvertString(sbyte* buffer)
        {
            return NativeMethods.Read(buffer);
        }

        public static void* Allocate(int size)
        {
            return Marshal.AllocHGlobal(size).ToPointer();
        }

        /// <summary>
        /// The pointer must come from Allocate, since FreeHGlobal only releases AllocHGlobal
        /// memory.
        /// </summary>
        public static void Free(void* pointer, int size)
        {
            Marshal.FreeHGlobal((IntPtr)pointer);
        }

        public static void InitInternalEvent(VxInternalEvent* internalEvent)
        {
            var bytes = (byte*)internalEvent;
            // Zeroes every byte of the struct, with sizeof giving its unmanaged size, so no field
            // keeps leftover native memory.
            for (var i = 0; i < sizeof(VxInternalEvent); i++)
                bytes[i] = 0;
        }
    }
}
