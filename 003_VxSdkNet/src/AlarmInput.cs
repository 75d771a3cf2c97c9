/*
 * Wraps a native alarm input pointer and exposes its host device and limits through getters that
 * call helpers on every read. Disposal runs Cleanup and then suppresses finalization.
 */
using System;
using VxSdk;

namespace VxSdkNet
{
    public partial class AlarmInput : IDisposable
    {
        internal unsafe IVxAlarmInput* _alarmInput;

        public unsafe AlarmInput(IVxAlarmInput* vxAlarmInput)
        {
            _alarmInput = vxAlarmInput;
        }

        /// <summary>
        /// The numbering starts at zero, so Unknown (0) is the default value.
        /// </summary>
        public enum AlarmStates
        {
            Unknown,
            Active,
            Inactive
        }

        public enum AlarmInputTypes
        {
            Unknown,
            Alarm,
            Fire
        }

        public Device HostDevice
        {
            get
            {
                return _GetHostDevice();
            }
        }

        public ResourceLimits Limits
        {
            get
            {
                return _GetLimits();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Cleanup runs for both true and false.
            Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
