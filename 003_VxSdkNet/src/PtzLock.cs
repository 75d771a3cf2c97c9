/*
 * Wraps a native PTZ lock pointer and exposes its expire time, lock state, limits and owner
 * through getters that call helpers on every read. Dispose runs Cleanup and then suppresses
 * finalization.
 */
using System;
using VxSdk;

namespace VxSdkNet
{
    public partial class PtzLock : IDisposable
    {
        internal unsafe IVxPtzLock* _ptzLock;

        public unsafe PtzLock(IVxPtzLock* vxPtzLock)
        {
            _ptzLock = vxPtzLock;
        }

        public int ExpireTime
        {
            get
            {
                // The value is passed through from _GetExpireTime as an int with no conversion.
                return _GetExpireTime();
            }
        }

        public bool IsLocked
        {
            get
            {
                // Each read asks _GetLockState again, so the answer can change between calls.
                return _GetLockState();
            }
        }

        public ResourceLimits Limits
        {
            get
            {
                return _GetLimits();
            }
        }

        public string Owner
        {
            get
            {
                return _GetOwner();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
