/*
 * Wraps a raw IVxUserInfo pointer that the constructor stores as given. Dispose releases through
 * _UninitFuncs before suppressing finalization.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class UserInfo
      : IDisposable
    {
        internal unsafe VxSdk.IVxUserInfo* _userInfo;

        /*
         * Wraps some basic status information about the user.
         */
        public unsafe UserInfo(VxSdk.IVxUserInfo* vxUserInfo)
        {
            _userInfo = vxUserInfo;
        }

        /// <summary>
        /// _Init has the same body as both Dispose branches, a single _UninitFuncs call.
        /// </summary>
        private void _Init()
        {
            _UninitFuncs();
        }
        #region IDisposable
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                _UninitFuncs();
            else
                _UninitFuncs();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
