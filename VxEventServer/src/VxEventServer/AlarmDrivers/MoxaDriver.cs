/*
 * Serves "iologik", "adam" and "moxa" devices through an A6060Wrapper, which reads coils and
 * discrete inputs over Modbus TCP and opens and closes a socket for each call. Only the address
 * and channel counts are passed to the wrapper, so the configured start addresses, holding start
 * and unit id do not reach it. Input states here are the raw contact states, not alarm bits. Every
 * call reports failure or no data until SetConfiguration has created the wrapper.
 */
using System;
using System.Collections.Generic;
using VxEventServer.Interfaces;

namespace VxEventServer.AlarmDrivers
{
    internal class MoxaDriver : AlarmDriverBase, IAlarmDeviceDriver
    {
        private A6060Wrapper _a6060Wrapper;

        public MoxaDriver()
        {
            _supportedDevices.Add("iologik");
            _supportedDevices.Add("adam");
            _supportedDevices.Add("moxa");
        }

        public override void SetConfiguration(VxEvents.AlarmDevice alarmDevice)
        {
            base.SetConfiguration(alarmDevice);

            _a6060Wrapper = new A6060Wrapper(IpAddress, NumberOfInputs, NumberOfOutputs);
        }

        public bool SetOutputState(int output, int state)
        {
            bool bRet = false;

            if (_a6060Wrapper != null)
            {
                // Any non-zero state turns the output on; true means a connection was made and the
                // coil write returned true.
                bRet = _a6060Wrapper.Trigger(output, Convert.ToBoolean(state));
            }

            return bRet;
        }

        public bool GetOutputState(int output, out int state)
        {
            bool bRet = false;
            state = 0;

            if (_a6060Wrapper != null)
            {
                // Reads all outputs to answer for one, so each call costs a full connection round
                // trip.
                var outputStates = _a6060Wrapper.GetOutputStatus();
                if (outputStates != null)
                {
                    if (output < outputStates.Length)
                    {
                        state = Convert.ToInt32(outputStates[output]);
                        bRet = true;
                    }
                }
            }
            return bRet;
        }

        public List<int> GetOutputStates()
        {
            // An unconfigured driver gives an empty list, while a failed read gives null.
            List<int> outputStatuses = new List<int>();

            if (_a6060Wrapper != null)
            {
                var bools = _a6060Wrapper.GetOutputStatus();

                if (bools != null)
                {
                    foreach (var b in bools)
                    {
                        outputStatuses.Add(Convert.ToInt32(b));
                    }
                }
                else
                {
                    return null;
                }
            }

            return outputStatuses;
        }

        /*!
        * Gets the current status of one of the modules digital inputs
        *
        * \returns True if the state could be read
        * 
        * NOTE: This indicates the physical status of the input contact on the card - NOT THE Alarm/Set/Tamper
        * 
        */
        public bool GetInputState(int input, out int state)
        {
            bool bRet = false;
            state = 0;

            if (_a6060Wrapper != null)
            {
                var inputStates = _a6060Wrapper.GetInputStatus();
                if (inputStates != null)
                {
                    // An index past the returned channel count gives false with state 0.
                    if (input < inputStates.Length)
                    {
                        state = Convert.ToInt32(inputStates[input]);
                        bRet = true;
                    }
                }
            }

            return bRet;
        }

        public List<int> GetInputStates()
        {
            List<int> inputStatuses = null;
            // With no wrapper or zero inputs this returns null, the same result as a failed read.
            if ((_a6060Wrapper != null) && (NumberOfInputs > 0))
            {
                var bools = _a6060Wrapper.GetInputStatus();

                if (bools != null)
                {
                    inputStatuses = new List<int>();

                    foreach (var b in bools)
                    {
                        inputStatuses.Add(Convert.ToInt32(b));
                    }
                }
                else
                {
                    return null;
                }
            }

            return inputStatuses;
        }

        /// <summary>
        /// Nothing to release, since the wrapper keeps no open connection between calls.
        /// </summary>
        public void Shutdown()
        {

        }

    }
}
