using System;
using System.Net.Sockets;
using Advantech.Adam;

namespace VxEventServer.AlarmDrivers
{
    /*!
     * Class for helping to communicate with Advantech Charms
     */
    internal class A6060Wrapper
    {
        /// <summary>
        /// Output channel N is coil DoStart + N, so channel 0 is 17 and channel 3 is 20. Inputs are
        /// read from DiStart.
        /// </summary>
        private const int DoStart = 17;
        private const int DiStart = 1;
        private string _ipAddress;
        /// <summary>
        /// Reflects only the connection attempt made by the most recent call.
        /// </summary>
        public bool CanConnect { get; private set; }

        private int _inputChannels = 8;
        private int _outputChannels = 8;

        public A6060Wrapper(string ipAddress, int inputs = 8, int outputs = 8)
        {
            _ipAddress = ipAddress;
            _inputChannels = inputs;
            _outputChannels = outputs;
        }

        /*
        * Gets the current status of the modules outputs
        *
        * \returns Array of bools for each output - empty if no channels or no connection
        */
        public virtual bool[] GetOutputStatus()
        {
            // Returns null, not an empty array, when no channels are configured or the connection
            // fails.
            if (_outputChannels <= 0)
                return null;

            bool[] status = new bool[_outputChannels];

            // Each call opens its own TCP connection. The using block disconnects it even on the
            // early return.
            using (A6060Connection connection = new A6060Connection(_ipAddress))
            {
                CanConnect = connection.Connected;

                if (CanConnect)
                {
                    connection.ConSocket.Modbus().ReadCoilStatus(DoStart, _outputChannels, out status);
                    return status;
                }
            }

            return null;
        }

        public virtual int GetTotalOutputs()
        {
            return _outputChannels;
        }
        public virtual int GetTotalInputs()
        {
            return _inputChannels;
        }


        /*!
        * Gets the current status of the modules digital inputs
        *
        * \returns Array of bools for each input - empty if no channels or no connection
        * 
        * NOTE: This indicates the physical status of the input contact on the card - NOT THE tamper
        *       MODBUS does not provide the status of the tampers
        */
        public virtual bool[] GetInputStatus()
        {
            if (_inputChannels <= 0)
                return null;

            bool[] status = new bool[_inputChannels];

            using (A6060Connection connection = new A6060Connection(_ipAddress))
            {
                CanConnect = connection.Connected;

                if (CanConnect)
                {
                    connection.ConSocket.Modbus().ReadInputStatus(DiStart, _inputChannels, out status);
                    return status;
                }
            }

            return null;
        }

        /*!
        * Trigger the output channel on or off
        *
        * \param channel - Zero is for relay 1
        * \param enable - Boolean to indicate enable/disable
        *
        * \returns True if command is sent - does not indicate if it is successful
        *
        */
        public virtual bool Trigger(int channelIdx, bool enableRelay)
        {
            bool returnValue = false;
            // Indexes at or beyond the output count are rejected without opening a connection.
            if ((_outputChannels > 0) && (channelIdx < _outputChannels))
            {
                using (A6060Connection connection = new A6060Connection(_ipAddress))
                {
                    CanConnect = connection.Connected;

                    if (CanConnect)
                    {
                        returnValue = connection.ConSocket.Modbus().ForceSingleCoil((DoStart + channelIdx), enableRelay);
                    }
                }
            }

            return returnValue;
        }
    }

    /*!
     * Class for managing a socket connection to an Advantech Charm - Handles dispose (closing) the connection
     */
    internal class A6060Connection : IDisposable
    {
        public AdamSocket ConSocket { get; private set; }

        /// <summary>
        /// Any failure while creating or connecting leaves ConSocket null, so Connected is false
        /// instead of the constructor throwing. Port 502 is the standard Modbus TCP port.
        /// </summary>
        public A6060Connection(string ipAddress)
        {
            try
            {
                ConSocket = new AdamSocket();

                ConSocket.SetTimeout(1000, 1000, 1000);

                ConSocket.Connect (ipAddress, ProtocolType.Tcp, 502);

            }
            catch (Exception)
            {
                ConSocket = null;
            }
        }

        public bool Connected
        {
            get { return ((ConSocket != null) && (ConSocket.Connected)); }
        }

        /// <summary>
        /// Disconnect errors are swallowed and the socket is cleared, so a second Dispose does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if ((ConSocket != null))
                {
                    ConSocket.Disconnect();
                }
            }
            catch (Exception)
            {
            }

            ConSocket = null;
        }
    }
}
