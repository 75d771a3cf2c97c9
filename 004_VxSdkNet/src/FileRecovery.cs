using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VxSdk;
using VxSdkNet;
using static VxSdkNet.VxSdkWrapper;

namespace VxSdkNet
{
    public partial class FileRecovery : IDisposable
    {
        /// <summary>
        /// Wrapped object.
        /// </summary>
        internal unsafe IVxFileRecovery* _fileRecovery;

        /// <summary>
        /// FileRecovery constructor.
        /// </summary>
        /// <param name="vxFileRecovery">wrapped object.</param>
        public unsafe FileRecovery(IVxFileRecovery* vxFileRecovery)
        {
            // The pointer is not checked, so a null here fails only when a property is read.
            _fileRecovery = vxFileRecovery;
        }

        /// <summary>
        /// Destroy session.  <see cref="Close"/>.
        /// </summary>
        /// <remarks>
        /// Use <c>using</c> block or explicitly call Close().
        /// </remarks>
        ~FileRecovery()
        {
            // Runs on the finalizer thread when Dispose was never called, so Close must work
            // without other managed objects.
            Close();
        }

        /// <summary>
        /// Get the number of files recovered.
        /// </summary>
        public unsafe int FilesRecovered => *(Int32*)((byte*)_fileRecovery + 516);

        /// <summary>
        /// Get status of recovery operation.
        /// </summary>
        public unsafe FileRecoveryStatus Status => (FileRecoveryStatus)(*(Int32*)((byte*)_fileRecovery + 520));

        /// <summary>
        /// Get status message.
        /// </summary>
        public unsafe string StatusMessage => CStringLoader((sbyte*)((byte*)_fileRecovery + 4));

        /// <summary>
        /// Lets native access violations raised during Close be caught instead of ending the
        /// process.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
        {
            // Close runs whether disposing is true or false, so explicit disposal and finalization
            // share one path.
            Close();
        }

        /// <summary>
        /// Dispose session. <see cref="Close"/>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Close has already run, so the finalizer is skipped to keep it from running a second
            // time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// File recovery status values.
        /// </summary>
        public enum FileRecoveryStatus
        {
            Unknown = 0,
            Failed = 1,
            Idle = 2,
            InProgress = 3,
            Success = 4
        }
    }
}
