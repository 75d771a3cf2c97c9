// Stand-in, written for this project: the Modbus TCP client side (MBAP framing, function codes
// 1, 2, 3 and 5) shared by the EasyModbus and Advantech.Adam stand-ins; compiled into both.
using System;
using System.IO;
using System.Net.Sockets;

namespace ModbusStandIn
{
    internal sealed class ModbusTcpLink
    {
        private TcpClient _tcp;
        private NetworkStream _stream;
        private ushort _transaction;
        private readonly object _gate = new object(); // one request at a time on the connection

        public int ConnectTimeout = 1000, SendTimeout = 1000, ReceiveTimeout = 1000;

        // A socket that reads as ready with nothing to read has been closed by the server.
        public bool Connected => _tcp != null && _tcp.Connected && !(_tcp.Client.Poll(0, System.Net.Sockets.SelectMode.SelectRead) && _tcp.Client.Available == 0);

        /// <summary>Throws when the server cannot be reached within ConnectTimeout.</summary>
        public void Connect(string host, int port)
        {
            Close();
            var tcp = new TcpClient();
            try
            {
                var pending = tcp.BeginConnect(host, port, null, null);
                if (!pending.AsyncWaitHandle.WaitOne(ConnectTimeout))
                    throw new TimeoutException("No answer from " + host + ":" + port);
                tcp.EndConnect(pending);
            }
            catch
            {
                tcp.Close();
                throw;
            }
            tcp.SendTimeout = SendTimeout;
            tcp.ReceiveTimeout = ReceiveTimeout;
            tcp.NoDelay = true;
            _tcp = tcp;
            _stream = tcp.GetStream();
        }

        public void Close()
        {
            _tcp?.Close();
            _tcp = null;
            _stream = null;
        }

        /// <summary>Function 1 (coils) or 2 (discrete inputs); addresses are the 0-based ones on the wire.</summary>
        public bool[] ReadBits(byte unit, byte function, int start, int count)
        {
            CheckRange(start, count, 2000);
            byte[] pdu = Request(unit, function, start, count, 2 + (count + 7) / 8);
            var bits = new bool[count];
            for (int i = 0; i < count; i++)
                bits[i] = (pdu[2 + i / 8] & (1 << (i % 8))) != 0;
            return bits;
        }

        /// <summary>Function 3; values are unsigned 16-bit.</summary>
        public int[] ReadHoldingRegisters(byte unit, int start, int count)
        {
            CheckRange(start, count, 125);
            byte[] pdu = Request(unit, 3, start, count, 2 + 2 * count);
            var values = new int[count];
            for (int i = 0; i < count; i++)
                values[i] = pdu[2 + 2 * i] << 8 | pdu[3 + 2 * i];
            return values;
        }

        /// <summary>Function 5.</summary>
        public void WriteSingleCoil(byte unit, int address, bool on)
        {
            CheckRange(address, 1, 1);
            Request(unit, 5, address, on ? 0xFF00 : 0, 5);
        }

        private static void CheckRange(int start, int count, int max)
        {
            if (start < 0 || count < 1 || count > max || start + count > 0x10000)
                throw new ArgumentOutOfRangeException(nameof(start), "Modbus address " + start + " count " + count);
        }

        // Sends one request (function code and two 16-bit words) and returns the response PDU,
        // function code first. An I/O or framing failure closes the connection.
        private byte[] Request(byte unit, byte function, int word1, int word2, int expectedLength)
        {
            lock (_gate)
            {
                if (!Connected)
                    throw new InvalidOperationException("Not connected to a Modbus server");
                ushort id = ++_transaction;
                byte[] frame = { (byte)(id >> 8), (byte)id, 0, 0, 0, 6, unit, function,
                                 (byte)(word1 >> 8), (byte)word1, (byte)(word2 >> 8), (byte)word2 };
                try
                {
                    _stream.Write(frame, 0, frame.Length);
                    byte[] header = ReadExact(7);
                    int length = header[4] << 8 | header[5];
                    if ((header[0] << 8 | header[1]) != id || header[2] != 0 || header[3] != 0 || length < 3 || length > 254)
                        throw new IOException("Malformed Modbus response header");
                    byte[] pdu = ReadExact(length - 1);
                    if (pdu[0] == (function | 0x80))
                        throw new ModbusExceptionResponse(function, pdu[1]);
                    if (pdu[0] != function || pdu.Length < expectedLength)
                        throw new IOException("Unexpected Modbus response to function " + function);
                    return pdu;
                }
                catch (Exception e) when (!(e is ModbusExceptionResponse))
                {
                    Close();
                    throw;
                }
            }
        }

        private byte[] ReadExact(int count)
        {
            var buffer = new byte[count];
            for (int done = 0, n; done < count; done += n)
                if ((n = _stream.Read(buffer, done, count - done)) == 0)
                    throw new IOException("Modbus server closed the connection");
            return buffer;
        }
    }

    /// <summary>The server answered with a Modbus exception code (1 illegal function, 2 illegal address, 3 illegal value, ...).</summary>
    internal sealed class ModbusExceptionResponse : Exception
    {
        public ModbusExceptionResponse(byte function, byte code)
            : base("Modbus exception code " + code + " for function " + function) { }
    }
}
