// Stand-in, written for this project, for a Modbus I/O device (the moxa/adam/iologik and maxibus
// alarm devices): a small Modbus TCP server on one address and port serving function codes
// 1 (read coils), 2 (read discrete inputs), 3 (read holding registers) and 5 (write single coil)
// from 65536 coils, discrete inputs and holding registers. Any unit id is accepted.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ModbusDevice
{
    public class ModbusServer
    {
        public readonly bool[] Coils = new bool[0x10000];
        public readonly bool[] DiscreteInputs = new bool[0x10000];
        public readonly ushort[] HoldingRegisters = new ushort[0x10000];

        /// <summary>Raised on the connection's thread after a client wrote a coil (address, value).</summary>
        public event Action<int, bool> CoilWritten;

        public string Address { get; }
        public int Port { get; }

        private TcpListener _listener;
        private readonly List<TcpClient> _clients = new List<TcpClient>();

        public ModbusServer(string address = "127.0.0.2", int port = 502)
        {
            Address = address;
            Port = port;
        }

        public void Start()
        {
            var listener = new TcpListener(IPAddress.Parse(Address), Port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            _listener = listener;
            new Thread(() => Accept(listener)) { IsBackground = true, Name = "Modbus " + Address }.Start();
        }

        /// <summary>Stops listening and drops every open connection.</summary>
        public void Stop()
        {
            _listener?.Stop();
            _listener = null;
            lock (_clients)
            {
                foreach (var client in _clients)
                    client.Close();
                _clients.Clear();
            }
        }

        private void Accept(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    lock (_clients)
                        _clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                var stream = client.GetStream();
                var header = new byte[7];
                while (ReadExact(stream, header))
                {
                    int length = header[4] << 8 | header[5];
                    if (header[2] != 0 || header[3] != 0 || length < 2 || length > 254)
                        break;
                    var request = new byte[length - 1];
                    if (!ReadExact(stream, request))
                        break;
                    byte[] reply = Answer(request);
                    var frame = new byte[7 + reply.Length];
                    Array.Copy(header, frame, 7); // transaction id, protocol id and unit id echoed
                    frame[4] = (byte)((reply.Length + 1) >> 8);
                    frame[5] = (byte)(reply.Length + 1);
                    Array.Copy(reply, 0, frame, 7, reply.Length);
                    stream.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception)
            {
                // the client went away or the server was stopped
            }
            finally
            {
                client.Close();
                lock (_clients)
                    _clients.Remove(client);
            }
        }

        private static bool ReadExact(NetworkStream stream, byte[] buffer)
        {
            for (int done = 0, n; done < buffer.Length; done += n)
                if ((n = stream.Read(buffer, done, buffer.Length - done)) == 0)
                    return false;
            return true;
        }

        // One request PDU (function code first) in, one response PDU out.
        private byte[] Answer(byte[] request)
        {
            byte function = request[0];
            // Only these four function codes are served. Any other code, including ones a real
            // device may support, gets exception code 1 (illegal function), which is the Modbus
            // standard's answer for an unsupported function.
            if (function != 1 && function != 2 && function != 3 && function != 5)
                return new byte[] { (byte)(function | 0x80), 1 };
            if (request.Length != 5)
                return new byte[] { (byte)(function | 0x80), 3 };
            int address = request[1] << 8 | request[2];
            int value = request[3] << 8 | request[4];
            int maxCount = function == 3 ? 125 : 2000;
            if (function != 5 && (value < 1 || value > maxCount) || function == 5 && value != 0 && value != 0xFF00)
                return new byte[] { (byte)(function | 0x80), 3 };
            if (function != 5 && address + value > 0x10000)
                return new byte[] { (byte)(function | 0x80), 2 };

            if (function == 5)
            {
                Coils[address] = value == 0xFF00;
                CoilWritten?.Invoke(address, value == 0xFF00);
                return request;
            }
            if (function == 3)
            {
                var registers = new byte[2 + 2 * value];
                registers[0] = 3;
                registers[1] = (byte)(2 * value);
                for (int i = 0; i < value; i++)
                {
                    registers[2 + 2 * i] = (byte)(HoldingRegisters[address + i] >> 8);
                    registers[3 + 2 * i] = (byte)HoldingRegisters[address + i];
                }
                return registers;
            }
            bool[] table = function == 1 ? Coils : DiscreteInputs;
            var bits = new byte[2 + (value + 7) / 8];
            bits[0] = function;
            bits[1] = (byte)(bits.Length - 2);
            for (int i = 0; i < value; i++)
                if (table[address + i])
                    bits[2 + i / 8] |= (byte)(1 << (i % 8));
            return bits;
        }
    }
}
