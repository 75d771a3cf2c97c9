/*
 * Wraps a raw IVxMonitorWall pointer and exposes, through getters, its resource limits and the
 * monitors that make it up. The Monitors getter calls the public GetMonitors with null instead of
 * a private helper, so the property and a direct GetMonitors(null) call take the same path.
 * Dispose runs _UninitFuncs and suppresses finalization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class MonitorWall
      : IDisposable
    {

        internal unsafe VxSdk.IVxMonitorWall* _monitorWall;

        /*
         * A monitor wall is the monitor that supports multi-channel-view. It may be composed of
         * one or more monitor interfaces on the host server.
         */
        public unsafe MonitorWall(VxSdk.IVxMonitorWall* vxMonitorWall)
        {
            // The pointer is stored as given, so this wrapper and whoever supplied the pointer
            // refer to the same object.
            _monitorWall = vxMonitorWall;
        }

        private void _Init()
        {
            _UninitFuncs();
        }

        #region PropertyGetters
        public ResourceLimits Limits
        {
            get { return _GetLimits(); }
        }
        public List<Monitor> Monitors
        {
            get { return GetMonitors(null); }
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
