using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class Monitor
      : IDisposable
    {

        /// <summary>
        /// This enum has no Unknown member. CellLayout1x1 is 0, so default(Layouts) or an unset
        /// value reads as a 1x1 layout. MonitorWall (20) sits among the cell layouts, so
        /// CellLayout6x6 and CellLayout8x8 come after it as 21 and 22. Numeric order is therefore
        /// not size order.
        /// </summary>
        public enum Layouts
        {
            CellLayout1x1 = 0
            , CellLayout1x2 = 1
            , CellLayout2x1 = 2
            , CellLayout2x2 = 3
            , CellLayout2x3 = 4
            , CellLayout3x2 = 5
            , CellLayout3x3 = 6
            , CellLayout4x3 = 7
            , CellLayout4x4 = 8
            , CellLayout5x5 = 9
            , CellLayout1plus12 = 10
            , CellLayout2plus8 = 11
            , CellLayout3plus4 = 12
            , CellLayout1plus5 = 13
            , CellLayout1plus7 = 14
            , CellLayout12plus1 = 15
            , CellLayout8plus2 = 16
            , CellLayout1plus1plus4 = 17
            , CellLayout1plus4tall = 18
            , CellLayout1plus4wide = 19
            , MonitorWall = 20
            , CellLayout6x6 = 21
            , CellLayout8x8 = 22
        }

        internal unsafe VxSdk.IVxMonitor* _monitor;

        /*
         * A monitor corresponds to a single monitor interface/port on a server. A server may have
         * many monitor ports, but they may be able to utilize a single output bandwidth. Monitors
         * on the same server with the same output bandwidth will be grouped into the same
         * monitor wall.
         */
        public unsafe Monitor(VxSdk.IVxMonitor* vxMonitor)
        {
            // The pointer is stored exactly as passed, with no null check.
            _monitor = vxMonitor;
        }

        private void _Init()
        {
            _UninitFuncs();
        }

        #region PropertyGetters
        /// <summary>
        /// Each read calls _GetAvailableLayouts again; nothing is cached in this class.
        /// </summary>
        public List<Monitor.Layouts> AvailableLayouts
        {
            get { return _GetAvailableLayouts(); }
        }
        public Device HostDevice
        {
            get { return _GetHostDevice(); }
        }
        public ResourceLimits Limits
        {
            get { return _GetLimits(); }
        }
        /// <summary>
        /// Each read calls _GetMonitorCells again, so two reads give two separate lists.
        /// </summary>
        public List<MonitorCell> MonitorCells
        {
            get { return _GetMonitorCells(); }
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
