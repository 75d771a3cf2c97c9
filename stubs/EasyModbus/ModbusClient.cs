// Stand-in, written for this project, for the EasyModbus library's ModbusClient: only the members
// the maxibus driver (EasyModBusWrapper) calls, as a real Modbus TCP client. Addresses are the
// 0-based ones on the wire. Failures throw: Connect when the server cannot be reached, the reads
// and the write when not connected, on I/O errors (the connection is then closed) and on a
// Modbus exception response.
using ModbusStandIn;

namespace EasyModbus
{
    public class ModbusClient
    {
        private readonly string _ipAddress;
        private readonly int _port;
        private readonly ModbusTcpLink _link = new ModbusTcpLink();

        public ModbusClient(string ipAddress, int port)
        {
            _ipAddress = ipAddress;
            _port = port;
        }

        public byte UnitIdentifier { get; set; } = 1;

        public bool Connected => _link.Connected;

        public void Connect() => _link.Connect(_ipAddress, _port);

        public void Disconnect() => _link.Close();

        public bool[] ReadCoils(int startingAddress, int quantity) =>
            _link.ReadBits(UnitIdentifier, 1, startingAddress, quantity);

        public bool[] ReadDiscreteInputs(int startingAddress, int quantity) =>
            _link.ReadBits(UnitIdentifier, 2, startingAddress, quantity);

        public int[] ReadHoldingRegisters(int startingAddress, int quantity) =>
            _link.ReadHoldingRegisters(UnitIdentifier, startingAddress, quantity);

        public void WriteSingleCoil(int startingAddress, bool value) =>
            _link.WriteSingleCoil(UnitIdentifier, startingAddress, value);
    }
}
