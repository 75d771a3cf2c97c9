/*
 * Wraps a raw IVxManualRecording pointer and exposes its DataSource through one getter. The
 * constructor stores the pointer as given, and Dispose routes release through _UninitFuncs.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class ManualRecording
      : IDisposable
    {
        internal unsafe VxSdk.IVxManualRecording* _manualRecording;

        /*
         * Get/set functions for manual recordings.
         */
        public unsafe ManualRecording(VxSdk.IVxManualRecording* vxManualRecording)
        {
            _manualRecording = vxManualRecording;
        }

        private void _Init()
        {
            _UninitFuncs();
        }

        #region PropertyGetters
        /// <summary>
        /// This getter is not cached, so every read calls _GetDataSource again.
        /// </summary>
        public DataSource DataSource
        {
            get { return _GetDataSource(); }
        }
        #endregion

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
            // SuppressFinalize follows Dispose(true), so a Dispose call that completes takes the
            // object off finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
