/*
 * Registers the name "halo" and marks the driver as not polled. Its configuration is handled by
 * the base class, and every input and output call reports failure or no data.
 */
using System.Collections.Generic;
using VxEventServer.Interfaces;

namespace VxEventServer.AlarmDrivers
{
    internal class HaloDriver : AlarmDriverBase, IAlarmDeviceDriver
    {
        public HaloDriver()
        {
            _supportedDevices.Add("halo");

            // Cleared so that Polled reports false for this driver.
            _polled = false;
        }

        public override void SetConfiguration(VxEvents.AlarmDevice alarmDevice)
        {
            base.SetConfiguration(alarmDevice);
        }

        public bool SetOutputState(int output, int state)
        {
            return false;
        }

        public bool GetOutputState(int output, out int state)
        {
            state = 0;

            return false;
        }

        /// <summary>
        /// Returns an empty list, whereas GetInputStates returns null.
        /// </summary>
        public List<int> GetOutputStates()
        {
            return new List<int>();
        }

        public bool GetInputState(int input, out int state)
        {
            state = 0;

            return false;
        }

        public List<int> GetInputStates()
        {
            return null;
        }

        public void Shutdown()
        {
        }
    }
}
