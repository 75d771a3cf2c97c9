/*
 * Drives a "maxibus" alarm device over Modbus TCP through an EasyModBusWrapper built from the base
 * configuration; until SetConfiguration runs, the wrapper is null and every call reports failure
 * or no data. Outputs map to coils. Input alarm state comes from holding registers, with one block
 * of six registers per input. In GetInputStates, the per-alarm register addresses and bit masks
 * from the base class can replace the block register and the default 0x80 mask.
 */
using System;
using System.Collections.Generic;
using EasyModbus;
using VxEventServer.Interfaces;

namespace VxEventServer.AlarmDrivers
{
    internal class MaxibusDriver : AlarmDriverBase, IAlarmDeviceDriver
    {
        private EasyModBusWrapper _easyWrapper;

        public MaxibusDriver()
        {
            _supportedDevices.Add("maxibus");
        }

        public override void SetConfiguration(VxEvents.AlarmDevice alarmDevice)
        {
            base.SetConfiguration(alarmDevice);

            // The wrapper takes its settings from the properties as they stand after the base
            // call, so the order of these two lines matters.
            _easyWrapper = new EasyModBusWrapper(IpAddress, NumberOfInputs, NumberOfOutputs, StartInputs, StartOutputs, StartHolding, UnitId);
        }

        public bool SetOutputState(int output, int state)
        {
            bool outputControlled = false;

            if (_easyWrapper != null)
            {
                // Any non-zero state switches the output on, and 0 switches it off.
                outputControlled = _easyWrapper.Trigger(output, Convert.ToBoolean(state));
            }

            return outputControlled;
        }

        public bool GetOutputState(int output, out int state)
        {
            bool bRet = false;
            state = 0;

            if (_easyWrapper != null)
            {
                var outputStates = _easyWrapper.GetOutputStatus();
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

        /// <summary>
        /// An unconfigured driver yields an empty list, but a failed read yields null.
        /// </summary>
        public List<int> GetOutputStates()
        {
            List<int> outputStatuses = new List<int>();

            if (_easyWrapper != null)
            {
                var bools = _easyWrapper.GetOutputStatus();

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
        * Gets the alarm state of an input from its holding register
        *
        * \returns True if the input is in alarm
        */
        public bool GetInputState(int input, out int state)
        {
            bool bRet = false;
            state = 0;

            if (_easyWrapper != null)
            {
                // Each input owns six holding registers, so with a start of 0x100, input 2 is read
                // at 0x100 + 12 = 0x10C.
                int start = _startHolding + (input * 6);
                var holdValue = _easyWrapper.GetHoldingRegisters(start, 1);
                if ((holdValue != null) && (holdValue.Length > 0))
                {
                    const int mask = 0x80;
                    // Uses only the fixed 0x80 mask and the block register, not the per-alarm
                    // addresses or masks. A false result therefore means either not alarmed or
                    // unreadable.
                    if ((holdValue[0] & mask) == mask)
                    {
                        state = 1;
                        bRet = true;
                    }
                }
            }

            return bRet;
        }

        public List<int> GetInputStates()
        {
            List<int> inputStatuses = null;

            if ((_easyWrapper != null) && (NumberOfInputs > 0))
            {
                const int registerOffsetPerInput = 0x0006;
                // A single read covers all blocks: 8 inputs need 8 * 6 = 48 registers, and the
                // loop visits offsets 0, 6, ..., 42.
                int inputReadSize = (NumberOfInputs * registerOffsetPerInput);

                var status = _easyWrapper.GetHoldingRegisters(inputReadSize);

                // A failed or short read returns null rather than a partial list.
                if ((status != null) && (status.Length >= inputReadSize))
                {
                    inputStatuses = new List<int>();

                    var maskIdx = 0;

                    for (var idx = 0; idx < inputReadSize; idx += registerOffsetPerInput)
                    {

                        int state = 0;

                        var mask = (byte)0x80;
                        if (BitMasks.Count > maskIdx )
                        {
                            mask = BitMasks[maskIdx];
                        }

                        // Only the low byte of the first register in each block is tested, so
                        // masks can cover bits 0 to 7.
                        byte extraStatus = (byte)status[idx + 0];
                        if (RegisterAddresses.Count > maskIdx && RegisterAddresses[maskIdx] != -1)
                        {
                            // An alarm with its own register address triggers an extra
                            // single-register read; if that read fails, the block value is kept.
                            var holdValue = _easyWrapper.GetHoldingRegisters(RegisterAddresses[maskIdx], 1);

                            if ((holdValue != null) && (holdValue.Length > 0))
                                extraStatus = (byte)holdValue[0];
                        }

                        if ((extraStatus & mask) == mask)
                        {
                            state = 1;
                        }

                        inputStatuses.Add(state);
                        // The alarm index advances with the block, so the i-th configured alarm
                        // pairs with input i.
                        maskIdx += 1;
                    }
                }
            }

            return inputStatuses;
        }

        public void Shutdown()
        {
            if (_easyWrapper != null)
                _easyWrapper.Disconnect();
        }
    }
}
