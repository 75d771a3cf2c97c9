/*
 * Wraps a raw IVxDiscovery pointer handed to the constructor. Release goes through Dispose, which
 * calls _UninitFuncs and suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class Discovery
      : IDisposable
    {

        internal unsafe VxSdk.IVxDiscovery* _discovery;

        /*
         * Discovery interface for handling multiple server connections.
         */
        public unsafe Discovery(VxSdk.IVxDiscovery* vxDiscovery)
        {
            _discovery = vxDiscovery;
        }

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
