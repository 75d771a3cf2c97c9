/*
 * Wraps a native log record. Two timestamps and an id are converted at call time from fields 64
 * bytes apart in native memory, and the endpoint comes through a separate getter.
 */
using System;
using System.Runtime.ExceptionServices;
using VxSdk;

namespace VxSdkNet
{
    // ------ Supporting Class ------ //
    public partial class Log : IDisposable
    {
        internal unsafe IVxLog* _log;

        public unsafe Log(IVxLog* vxLog)
        {
            _log = vxLog;
        }

        public unsafe DateTime Completed
        {
            // The timestamp is handed to Utils.ConvertToDateTime as a character pointer, so it is
            // stored as text in the native record, like Id.
            get { return Utils.ConvertToDateTime((sbyte*)((byte*)_log + 4)); }
        }

        public unsafe string Id
        {
            get { return Utils.ConvertToString((sbyte*)((byte*)_log + 68)); }
        }

        public unsafe DateTime Initiated
        {
            get { return Utils.ConvertToDateTime((sbyte*)((byte*)_log + 132)); }
        }

        public string LogEndpoint
        {
            get { return _GetLogEndpoint(); }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            ReleaseNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
