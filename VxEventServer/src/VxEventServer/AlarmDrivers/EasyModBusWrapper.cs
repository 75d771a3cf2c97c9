using System;
using EasyModbus;
using VxEvents;

namespace VxEventServer.AlarmDrivers
{
    /*!
     * Class for helping to communicate over Modbus using a driver wrapper
     */
    internal class EasyModBusWrapper
    {
        private string _ipAddress;
        //holding register 5.0+ start at 36966 (up through 37149, 6 per 24 reg)
        private int DoStart = 17;
        private int DiStart = 1;
        private int _holdStart = 0x9066;
        private byte _unitId = 0x30;
        private int _inputChannels = 8;
        private int _outputChannels = 8;
        private ModbusClient _modbusClient;

        public EasyModBusWrapper(string ipAddress, int inputs, int outputs, int inputStart, int outputStart, int holdStart, byte unitId)
        {
            _ipAddress = ipAddress;
            _inputChannels = inputs;
            _outputChannels = outputs;
            DiStart = inputStart;
            DoStart = outputStart;
            _holdStart = holdStart;
            _unitId = unitId;
        }

        private ModbusClient GetConnection()
        {
            try
            {
                if (_modbusClient == null)
                {
                    _modbusClient = new ModbusClient(_ipAddress, 502);
                }

                if (_modbusClient != null)
                {
                    _modbusClient.UnitIdentifier = _unitId;

                    if (!_modbusClient.Connected)
                    {
                        _modbusClient.Connect();
                    }
                }

                return _modbusClient;
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception Connecting to Modbus server at " + _ipAddress + ": " + ex.Message);
            }

            return null;
        }

        public void Disconnect()
        {
            if((_modbusClient != null) && _modbusClient.Connected)
                _modbusClient.Disconnect();
        }

        /*!
        * Gets the current status of the modules outputs
        *
        * \returns Array of bools for each output - empty if no channels or no connection
        */
        public virtual bool[] GetOutputStatus()
        {
            if (_outputChannels <= 0)
                return null;

            bool[] status = null;

            var modbusConnection = GetConnection();
            if ((modbusConnection != null) && _modbusClient.Connected)
            {
                status = modbusConnection.ReadCoils(DoStart, _outputChannels);
            }
            return status;
        }

        public virtual int GetTotalOutputs()
        {
            return _outputChannels;
        }

        public virtual int GetTotalInputs()
        {
            return _inputChannels;
        }

        /*
        * Gets the current status of the modules digital inputs
        *
        * \returns Array of bools for each input - empty if no channels or no connection
        * 
        * NOTE: This indicates the physical status of the input contact on the card - NOT the Tamper
        *       MODBUS does not provide the status of the tampers
        */
        public virtual bool[] GetInputStatus()
        {
            if (_inputChannels <= 0)
                return null;

            bool[] status = null;

            var modbusConnection = GetConnection();
            if ((modbusConnection != null) && _modbusClient.Connected)
            {
                status = modbusConnection.ReadDiscreteInputs(DiStart, _inputChannels);
            }
            return status;
        }

        /*
        * Gets the current values of the modules holding registers
        *
        * \returns Array of register values - null if no connection
        * 
        * NOTE: SET/RESET status is tracked using holding registers
        *       HoldingReg starting at 36966 and separated every 6 offsets
        */
        public virtual int[] GetHoldingRegisters(int start, int length)
        {
            int[] holdingValues = null;
            var modbusConnection = GetConnection();
            if ((modbusConnection != null) && modbusConnection.Connected)
            {
                holdingValues = modbusConnection.ReadHoldingRegisters(start, length);
            }

            return holdingValues;
        }

        /*
        * Gets the current values of the modules holding registers from the configured start
        *
        * \returns Array of register values - null if no connection
        * 
        * NOTE: SET/RESET status is tracked using holding registers
        */
        public virtual int[] GetHoldingRegisters(int length)
        {
            int[] holdingValues = null;
            var modbusConnection = GetConnection();
            if ((modbusConnection != null) && modbusConnection.Connected)
            {
                holdingValues = modbusConnection.ReadHoldingRegisters(_holdStart, length);
            }

            return holdingValues;
        }

        /*
        * Trigger the output channel on or off
        *
        * \param channelIdx - offset of the output channel
        * \param enable - Boolean to indicate enable/disable
        *
        * \returns True if command is sent - does not indicate if it is successful
        *
        */
        public virtual bool Trigger(int channelIdx, bool enableRelay)
        {
            bool returnValue = false;
            if ((_outputChannels > 0) && (channelIdx < _outputChannels))
            {
                var modbusConnection = GetConnection();
                if ((modbusConnection != null) && _modbusClient.Connected)
                {
                    modbusConnection.WriteSingleCoil((DoStart + channelIdx), enableRelay);
                    returnValue = true;
                }
            }


            return returnValue;
        }
    }
}
