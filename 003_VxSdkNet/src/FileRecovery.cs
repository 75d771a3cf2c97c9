/*
 * Holds a native file-recovery pointer behind IDisposable. The constructor stores the pointer, and
 * Destroy, Dispose(bool) and public Dispose each end in ReleaseNative. Public Dispose also
 * suppresses finalization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

using VxSdk;

namespace VxSdkNet
{
    public partial class FileRecovery : IDisposable
    {
        /// <summary>
        /// Stored exactly as passed to the constructor, with no null check.
        /// </summary>
        internal unsafe IVxFileRecovery* _fileRecovery;

        public enum FileRecoveryStatus
        {
            Unknown = 0,
            Failed = 1,
            Idle = 2,
            InProgress = 3,
            Success = 4
        }

        public unsafe FileRecovery(IVxFileRecovery* vxFileRecovery)
        {
            this._fileRecovery = vxFileRecovery;
        }

        private void Destroy()
        {
            this.ReleaseNative();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // ReleaseNative runs whether disposing is true or false, so the flag does not change
            // what gets released.
            if (disposing)
            {
                this.ReleaseNative();
                return;
            }
            this.ReleaseNative();
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Asks the runtime not to finalize this object, because the native release has already
            // run.
            GC.SuppressFinalize(this);
        }
    }
}
