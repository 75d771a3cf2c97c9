/*
 * Wraps a pointer to a native VxInternalEvent and reads its Id through a native call. It can wrap
 * a pointer supplied by the caller, or allocate and own zeroed unmanaged memory. Ownership is
 * tracked so that the finalizer releases only memory this object allocated.
 */
using System;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
    public class InternalEvent
    {
        /// <summary>
        /// Explicit values fix each member's integer code, and 0 is Unknown.
        /// </summary>
        public enum EventType
        {
            Unknown = 0,
            SystemConnectionLost = 1,
            SystemConnectionRestored = 2,
            GraceLicenseExpired = 3,
            SystemLicenseExpired = 4
        }

        /// <summary>
        /// This pointer is either handed in or allocated by the parameterless constructor. The
        /// finalizer frees it only in the second case.
        /// </summary>
        internal unsafe VxInternalEvent* _internalEvent;
        private readonly bool _ownsEvent;

        /// <summary>
        /// _ownsEvent stays false, so the finalizer never frees this pointer; the caller must keep
        /// it valid for as long as this object is used.
        /// </summary>
        public unsafe InternalEvent(VxInternalEvent* vxInternalEvent)
        {
            _internalEvent = vxInternalEvent;
        }

        public unsafe InternalEvent()
        {
            // AllocHGlobal does not clear memory, so the next line overwrites the block with a
            // default struct before anything reads it.
            VxInternalEvent* internalEvent = (VxInternalEvent*)Marshal.AllocHGlobal(sizeof(VxInternalEvent)).ToPointer();
            *internalEvent = new VxInternalEvent();
            _internalEvent = internalEvent;
            _ownsEvent = true;
            GC.KeepAlive(this);
        }

        unsafe ~InternalEvent()
        {
            if (_ownsEvent)
                Marshal.FreeHGlobal((IntPtr)_internalEvent);
        }

        public unsafe string Id
        {
            get
            {
                String id = NativeMethods.vxInternalEvent_Id(_internalEvent);
                // Keeps this object reachable until the native call returns, so the finalizer
                // cannot free an owned pointer while it is still being read.
                GC.KeepAlive(this);
                return id;
            }
        }
    }
}
