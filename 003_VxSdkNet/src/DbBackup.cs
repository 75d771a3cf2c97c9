/*
 * Wraps one backup object held as a raw IVxDbBackup pointer, and names its status and
 * status-reason values as enums. The constructor stores the pointer as given. _Init and both
 * Dispose paths end in a call to _UninitFuncs, and the public Dispose() is the way callers trigger
 * it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class DbBackup
      : IDisposable
    {

        public enum BackupStatus
        {
            /// <summary>
            /// Zero is Unknown, so a default or zero-initialized BackupStatus reads as Unknown,
            /// while an integer 3 cast to this enum gives InProgress.
            /// </summary>
            Unknown = 0
            , Failed = 1
            , Halted = 2
            , InProgress = 3
            , Successful = 4
        }

        public enum BackupStatusReason
        {
            Unknown = 0
            , BackupStorageFull = 1
            , BackupStorageUnauthenticated = 2
            , BackupStorageUnavailable = 3
            , ShadowCopyCreationFailure = 4
            , ShadowCopyMountFailure = 5
        }

        /// <summary>
        /// This field is internal, so code anywhere in the assembly can reach the pointer, and no
        /// code here checks it for null.
        /// </summary>
        internal unsafe VxSdk.IVxDbBackup* _dbBackup;

        /*
         * Encapsulates a backup of the collections subsystem database.
         */
        public unsafe DbBackup(VxSdk.IVxDbBackup* vxDbBackup)
        {
            _dbBackup = vxDbBackup;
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
