using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class Recording
      : IDisposable
    {

        public enum RecordingFramerates
        {
            /// <summary>
            /// Unknown is 0, so default(RecordingFramerates) reads as Unknown rather than Normal.
            /// </summary>
            Unknown = 0
            , Low = 1
            , Normal = 2
        }

        public enum RecordingTypes
        {
            /// <summary>
            /// Values are explicit. For example, (RecordingTypes)4 is Manual, so renumbering
            /// changes what a stored int converts to.
            /// </summary>
            Unknown = 0
            , Alarm = 1
            , Analytic = 2
            , Event = 3
            , Manual = 4
            , Motion = 5
            , Timed = 6
        }

        internal unsafe VxSdk.IVxRecording* _recording;

        /*
         * A recording represents the means by which data is pushed into a given data source. It
         * may be manual - user started/stopped, timed based, motion based, alarm input based,
         * or analytic event based. The data source may be a camera on another capture server or
         * a local device.
         */
        public unsafe Recording(VxSdk.IVxRecording* vxRecording)
        {
            // The pointer is stored exactly as passed, with no null check.
            _recording = vxRecording;
        }

        private void _Init()
        {
            _UninitFuncs();
        }

        #region PropertyGetters
        /// <summary>
        /// Each read calls _GetDataSource again; nothing is cached in this class.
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
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
