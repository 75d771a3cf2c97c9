/*
 * Wraps a raw IVxDbBackups pointer and exposes the backup list and the resource limits as
 * read-only properties. Each property read calls its helper again. Dispose runs _UninitFuncs and
 * then suppresses finalization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class DbBackups
      : IDisposable
    {

        internal unsafe VxSdk.IVxDbBackups* _dbBackups;

        /*
         * Interface for getting and modifying database backups.
         */
        public unsafe DbBackups(VxSdk.IVxDbBackups* vxDbBackups)
        {
            _dbBackups = vxDbBackups;
        }

        private void _Init()
        {
            _UninitFuncs();
        }

        #region PropertyGetters
        /// <summary>
        /// Nothing is cached here, so two reads make two _GetDatabaseBackups calls and each returns
        /// whatever its own call builds.
        /// </summary>
        public List<DbBackup> DatabaseBackups
        {
            get { return _GetDatabaseBackups(); }
        }
        public ResourceLimits Limits
        {
            get { return _GetLimits(); }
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
            // Finalization is suppressed only after Dispose(true) returns, so an exception thrown
            // there leaves the object still registered for finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
