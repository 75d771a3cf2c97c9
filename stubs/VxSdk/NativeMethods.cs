// Stand-in for the native EvroNor SDK, written for this project: its entry points (login and the
// licence check), the result codes it returns, and the unmanaged memory its objects live in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace VxSdk
{
    /// <summary>The native result codes the stand-in returns; VxSdkNet.Results.Value has the same numbers.</summary>
    public enum VxResult
    {
        UnknownError = 0,
        OK = 1,
        InvalidParameters = 6,
        CommunicationError = 7,
        Conflict = 18,
        Unauthorized = 49,
        SdkLicenseKeyEmpty = 50,
        SdkLicenseKeyInvalid = 51
    }

    public static unsafe class NativeMethods
    {
        /// <summary>
        /// Checks the host, port, user and password against the system, then the SDK licence key.
        /// No key is valid for this stand-in, so a login never hands out a system.
        /// </summary>
        public static VxResult VxSubmitLogin(VxLoginInfo* loginInfo, string licenseKey, out IVxSystem* system)
        {
            system = null;
            var data = SystemData.Load(SystemData.ShippedFile);
            if (!string.Equals(Read(loginInfo->ipAddress), data.Host, StringComparison.OrdinalIgnoreCase) || loginInfo->port != data.Port)
                return VxResult.CommunicationError;
            if (!data.Users.Exists(u => u.Name == Read(loginInfo->username) && u.Password == Read(loginInfo->password)))
                return VxResult.Unauthorized;
            return string.IsNullOrEmpty(licenseKey) ? VxResult.SdkLicenseKeyEmpty : VxResult.SdkLicenseKeyInvalid;
        }

        // Objects that unmanaged structs stand for, found again through the struct's handle.
        private static readonly Dictionary<int, object> _objects = new Dictionary<int, object>();
        private static int _nextHandle = 1;

        internal static T* Create<T>(object owner) where T : unmanaged
        {
            var p = (T*)Marshal.AllocHGlobal(sizeof(T));
            var bytes = (byte*)p;
            for (var i = 0; i < sizeof(T); i++)
                bytes[i] = 0;
            lock (_objects)
            {
                *(int*)p = _nextHandle;
                _objects[_nextHandle++] = owner;
            }
            return p;
        }

        internal static T Owner<T>(int handle)
        {
            lock (_objects)
                return (T)_objects[handle];
        }

        internal static void Release(void* p)
        {
            lock (_objects)
                _objects.Remove(*(int*)p);
            Marshal.FreeHGlobal((IntPtr)p);
        }

        public static void Write(sbyte* buffer, int size, string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            var n = Math.Min(bytes.Length, size - 1);
            for (var i = 0; i < n; i++)
                buffer[i] = (sbyte)bytes[i];
            buffer[n] = 0;
        }

        public static string Read(sbyte* buffer)
        {
            return new string(buffer, 0, Strlen(buffer), Encoding.UTF8);
        }

        private static int Strlen(sbyte* s)
        {
            var n = 0;
            while (s[n] != 0) n++;
            return n;
        }

        /// <summary>Times travel as UTC text, for example 2026-12-14T10:00:00.000Z.</summary>
        public static string Time(DateTime time)
        {
            return time.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 392)]
    public unsafe struct VxLoginInfo
    {
        [FieldOffset(0)] public int port;
        [FieldOffset(4)] public byte useSsl;
        [FieldOffset(8)] public fixed sbyte ipAddress[128];
        [FieldOffset(136)] public fixed sbyte username[128];
        [FieldOffset(264)] public fixed sbyte password[128];
    }

    /// <summary>For tests and tries only: no project code calls it.</summary>
    public static unsafe class TestAccess
    {
        /// <summary>Opens the shipped system as a logged-in one, without the licence step.</summary>
        public static IVxSystem* OpenShippedSystem()
        {
            return IVxSystem.Create(SystemData.Load(SystemData.ShippedFile));
        }
    }
}
