/*
 * Wraps a raw IVxSituation pointer and exposes, through getters, its limits, linked data sources,
 * linked devices, notifications and snooze intervals. Three of these getters call public Get
 * methods with null, the others call private helpers, and none stores its result. Dispose calls
 * _UninitFuncs and then suppresses finalization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class Situation
      : IDisposable
    {

        internal unsafe VxSdk.IVxSituation* _situation;

        /*
         * A situation encapsulates triggers, and the required actions taken when the trigger
         * is fired. The trigger and event are a currently captured live event such as motion on a
         * connected device.
         */
        public unsafe Situation(VxSdk.IVxSituation* vxSituation)
        {
            _situation = vxSituation;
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
        public List<DataSource> LinkedDataSources
        {
            get { return GetLinkedDataSources(null); }
        }
        public List<Device> LinkedDevices
        {
            get { return GetLinkedDevices(null); }
        }
        /// <summary>
        /// Each Notification in the returned list is its own IDisposable wrapper, and this
        /// Situation's Dispose does not go through them.
        /// </summary>
        public List<Notification> Notifications
        {
            get { return GetNotifications(null); }
        }
        /// <summary>
        /// The intervals come back as plain ints, and the getter attaches no unit to them.
        /// </summary>
        public List<int> SnoozeIntervals
        {
            get { return _GetSnoozeIntervals(); }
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
