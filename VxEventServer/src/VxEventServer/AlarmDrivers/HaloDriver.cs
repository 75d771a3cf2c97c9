using System.Collections.Generic;
using VxEventServer.Interfaces;

namespace VxEventServer.AlarmDrivers
{
    internal class HaloDriver : AlarmDriverBase, IAlarmDeviceDriver
    {
        public HaloDriver()
        {
            _supportedDevices.Add("halo");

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
            bool bRet = false;
            state = 0;

            return bRet;
        }

        public List<int> GetOutputStates()
        {
            List<int> outputStatuses = new List<int>();

            return outputStatuses;
        }

        public bool GetInputState(int input, out int state)
        {
            bool bRet = false;
            state = 0;

            return bRet;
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
