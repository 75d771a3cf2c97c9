/*
 * Wraps two native handles, IVxClip and IVxFileRecovery, each in a disposable class that stores
 * the pointer given to its constructor and runs Cleanup on Dispose. Clip exposes its data
 * interfaces through _GetDataInterfaces. Both classes carry enums for recording and recovery
 * states.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
    public partial class Clip : IDisposable
    {
        public enum RecordingFramerates
        {
            Unknown,
            Low,
            Normal
        }

        public enum RecordingTypes
        {
            Unknown,
            Alarm,
            Analytic,
            Event,
            Manual,
            Motion,
            Timed
        }

        /// <summary>
        /// Kept exactly as the constructor received it, with no null check here.
        /// </summary>
        internal unsafe IVxClip* _clip;

        public unsafe Clip(IVxClip* vxClip)
        {
            _clip = vxClip;
        }

        public List<DataInterface> DataInterfaces
        {
            get
            {
                // Runs on each read; the list isn't stored in Clip.
                return _GetDataInterfaces();
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both paths call Cleanup, so the flag has no effect on what runs.
            if (disposing == true)
            {
                Cleanup();
            }
            else
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);

            // Comes after Dispose(true) so the runtime won't finalize an object whose cleanup has
            // already run.
            GC.SuppressFinalize(this);
        }
    }

    public partial class VxFileRecovery : IDisposable
    {
        public enum FileRecoveryStatus
        {
            Unknown,
            Failed,
            Idle,
            InProgress,
            Success
        }

        /// <summary>
        /// Stored unchanged from the constructor, like _clip in Clip.
        /// </summary>
        internal unsafe IVxFileRecovery* _vxFileRecovery;

        public unsafe VxFileRecovery(IVxFileRecovery* vxFileRecovery)
        {
            _vxFileRecovery = vxFileRecovery;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing == true)
            {
                Cleanup();
            }
            else
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
    }
}
