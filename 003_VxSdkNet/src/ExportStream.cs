/*
 * Wraps a raw IVxExportStream pointer, names stream states and state reasons, and exposes the
 * stream's clips through a getter that calls _GetStreamClips on every read. The constructor only
 * stores the pointer. Dispose runs _UninitFuncs before suppressing finalization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class ExportStream
      : IDisposable
    {

        /// <summary>
        /// These values differ from Export.StateReasons: here 2 is ExportTempStorageFull, while in
        /// Export it is ExportStorageFull.
        /// </summary>
        public enum StateReasons
        {
            Unknown = 0
            , ExportDataUnretrievable = 1
            , ExportTempStorageFull = 2
        }

        /// <summary>
        /// Zero is Unknown, and an integer 4 cast to this enum gives Ready.
        /// </summary>
        public enum States
        {
            Unknown = 0
            , Failed = 1
            , NeedsPreparation = 2
            , Preparing = 3
            , Ready = 4
        }

        internal unsafe VxSdk.IVxExportStream* _exportStream;

        /*
         * Some simple get/set functions for export streams.
         */
        public unsafe ExportStream(VxSdk.IVxExportStream* vxExportStream)
        {
            _exportStream = vxExportStream;
        }

        private void _Init()
        {
            _UninitFuncs();
        }

        #region PropertyGetters
        public List<ExportStreamClip> ExportStreamClips
        {
            get { return _GetStreamClips(); }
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
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
