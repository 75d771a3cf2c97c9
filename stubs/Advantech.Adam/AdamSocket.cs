// Stand-in, written for this project, for Advantech's Adam.NET library: only the members the
// moxa/adam/iologik driver (MOXA.cs) calls, as a real Modbus TCP client. As in Adam.NET, Modbus
// addresses are 1-based (00001 is offset 0 on the wire), and failures return false (a failed
// read also hands back null) instead of throwing.
using System;
using System.Net.Sockets;
using ModbusStandIn;

namespace Advantech.Adam
{
    public class AdamSocket
    {
        private readonly ModbusTcpLink _link = new ModbusTcpLink();
        private readonly Modbus _modbus;

        public AdamSocket()
        {
            _modbus = new Modbus(_link);
        }

        public void SetTimeout(int connectTimeout, int sendTimeout, int receiveTimeout)
        {
            _link.ConnectTimeout = connectTimeout;
            _link.SendTimeout = sendTimeout;
            _link.ReceiveTimeout = receiveTimeout;
        }

        public bool Connect(string ipAddress, ProtocolType protocolType, int port)
        {
            if (protocolType != ProtocolType.Tcp)
                return false;
            try
            {
                _link.Connect(ipAddress, port);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Connected => _link.Connected;

        public void Disconnect() => _link.Close();

        public Modbus Modbus() => _modbus;
    }

    public class Modbus
    {
        private const byte Unit = 1;
        private readonly ModbusTcpLink _link;

        internal Modbus(ModbusTcpLink link)
        {
            _link = link;
        }

        public bool ReadCoilStatus(int start, int length, out bool[] data) => ReadBits(1, start, length, out data);

        public bool ReadInputStatus(int start, int length, out bool[] data) => ReadBits(2, start, length, out data);

        public bool ForceSingleCoil(int address, bool on)
        {
            try
            {
                _link.WriteSingleCoil(Unit, address - 1, on);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool ReadBits(byte function, int start, int length, out bool[] data)
        {
            try
            {
                data = _link.ReadBits(Unit, function, start - 1, length);
                return true;
            }
            catch (Exception)
            {
                data = null;
                return false;
            }
        }
    }
}
