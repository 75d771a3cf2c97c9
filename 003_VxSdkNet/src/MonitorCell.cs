/*
 * Wraps a raw IVxMonitorCell pointer, names cell rotations as an enum, and exposes the cell's
 * resource limits through a getter. The constructor stores the pointer unchecked. Dispose calls
 * _UninitFuncs and then suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class MonitorCell
      : IDisposable
    {

        /// <summary>
        /// Each rotation value is one more than its count of quarter turns, since Unknown takes
        /// zero. So the value times 90 is not the angle: Rotate90 is 2 and Rotate270 is 4.
        /// </summary>
        public enum RotationType
        {
            Unknown = 0
            , Rotate0 = 1
            , Rotate90 = 2
            , Rotate180 = 3
            , Rotate270 = 4
        }

        internal unsafe VxSdk.IVxMonitorCell* _monitorCell;

        /*
         * A monitor cell encodes a wall/tall/wide optionally rotated type of configuration.
         */
        public unsafe MonitorCell(VxSdk.IVxMonitorCell* vxMonitorCell)
        {
            _monitorCell = vxMonitorCell;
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
