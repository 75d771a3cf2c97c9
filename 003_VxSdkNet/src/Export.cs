/*
 * Wraps a raw IVxExport pointer, names its formats, states and state reasons as enums, and exposes
 * its clips, owner and stream through getters. Each getter calls its private helper on every read,
 * and nothing is kept between reads. The constructor stores the pointer unchecked, and Dispose
 * releases through _UninitFuncs before suppressing finalization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class Export
      : IDisposable
    {

        public enum Formats
        {
            /// <summary>
            /// MkvZip is the only concrete format beside Unknown, and zero maps to Unknown.
            /// </summary>
            Unknown = 0
            , MkvZip = 1
        }

        /// <summary>
        /// These reasons are numbered apart from States: 2 here is ExportStorageFull, while 2 in
        /// States is Failed, so an integer from one enum does not carry the same meaning in the
        /// other.
        /// </summary>
        public enum StateReasons
        {
            Unknown = 0
            , ExportDataUnretrievable = 1
            , ExportStorageFull = 2
            , ExportStorageUnauthenticated = 3
            , ExportStorageUnavailable = 4
        }

        public enum States
        {
            Unknown = 0
            , Exporting = 1
            , Failed = 2
            , Pending = 3
            , Successful = 4
        }

        internal unsafe VxSdk.IVxExport* _export;

        /*
         * Some simple get/set functions for exports.
         */
        public unsafe Export(VxSdk.IVxExport* vxExport)
        {
            _export = vxExport;
        }

        private void _Init()
        {
            _UninitFuncs();
        }

        #region PropertyGetters
        public List<ExportClip> ExportClips
        {
            get { return _GetClips(); }
        }
        public User Owner
        {
            get { return _GetOwner(); }
        }
        public ExportStream Stream
        {
            get { return _GetExportStream(); }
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
