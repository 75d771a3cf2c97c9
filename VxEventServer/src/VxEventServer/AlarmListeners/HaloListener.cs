/*
 * Receives Halo device messages over TCP and hands each one to a callback, parsed into a
 * HaloMessage. The constructor starts a background task that binds to the given address, or to the
 * host's first IPv4 address, and port. The task accepts one connection at a time, reads it until
 * the sender closes, and splits the text on '|'. A volatile stop flag is polled every 20 ms
 * alongside the blocking accept, which lets StopListening end the loop and wait for it.
 */
#region Namespace Inclusions

using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

#endregion

namespace VxEventServer.AlarmListeners
{
    #region Event Argument Classes

    /// <summary>
    /// Plain data holder filled by the listener. Alarmed is set for "set" and cleared for "reset",
    /// and Alive is true only for "heartbeat".
    /// </summary>
    public class HaloMessage
    {
        private string _deviceId;
        private bool _alive;
        private bool _alarmed;
        private string _eventDescription;
        private string _threshold;
        private string _value;

        public string DeviceIdentifier
        {
            get
            {
                return _deviceId;
            }
            set
            {
                _deviceId = value;
            }
        }

        public bool Alive
        {
            get
            {
                return _alive;
            }
            set
            {
                _alive = value;
            }
        }
        public bool Alarmed
        {
            get
            {
                return _alarmed;
            }
            set
            {
                _alarmed = value;
            }
        }
        public string EventDescription
        {
            get
            {
                return _eventDescription;
            }
            set
            {
                _eventDescription = value;
            }
        }
        public string Threshold
        {
            get
            {
                return _threshold;
            }
            set
            {
                _threshold = value;
            }
        }
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }

    /// <summary>
    /// TcpListener.Active is protected; this subclass exposes it so the listen loop can restart a
    /// listener that has stopped.
    /// </summary>
    public class TcpListenerEx : TcpListener
    {
        public TcpListenerEx(IPEndPoint localEP) : base(localEP)
        {
        }

        public TcpListenerEx(IPAddress localaddr, int port) : base(localaddr, port)
        {
        }
        public bool Active => base.Active;
    }

    #endregion //Event Argument Classes

    /// <summary>
    /// Called synchronously on the listener's background task, so a slow handler delays accepting
    /// the next message.
    /// </summary>
    public delegate void HaloCallback(HaloMessage haloMessage);

    internal class HaloListener
    {

        #region Fields

        private Task _listenerTask;
        private Thread _alarmHandlerThread;
        private volatile bool _stopListening;
        /// <summary>
        /// Size of the receive buffer; ReadData cannot store more bytes than this for one message.
        /// </summary>
        private const int MaxMessageSize = 1024;

        private int _listenPort;
        private string _listenIp;

        private HaloCallback _alarmStateChangeCallback = null;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Listening begins as soon as the object is built. The callback may be null, in which case
        /// messages are parsed and then discarded.
        /// </summary>
        public HaloListener(string listenIp, int listenPort, HaloCallback stateChangeCallback)
        {
            _listenIp = listenIp;
            _listenPort = listenPort;
            _alarmStateChangeCallback = stateChangeCallback;

            StartListening();
        }

        #endregion // Constructors

        #region Methods

        protected void StartListening()
        {
            _stopListening = false;
            _listenerTask = Task.Run(async () => await ListenAlarms());
        }

        /// <summary>
        /// Blocks the caller until the listen loop sees the flag. This takes up to about 20 ms
        /// while waiting for a connection, and longer while a message is still being read.
        /// </summary>
        public void StopListening()
        {
            _stopListening = true;

            Task.Run(async () => { await _listenerTask; }).Wait();

            _listenerTask = null;

            if (_alarmHandlerThread != null)
                _alarmHandlerThread.Join();

            _alarmHandlerThread = null;
        }

        private async Task ListenAlarms()
        {
            TcpListenerEx tcpListener = null;

            try
            {
                var ip = _listenIp;
                // With no address given, the first local IPv4 address is used; if none exists, the
                // empty string makes Parse throw and the outer catch ends the task.
                if (string.IsNullOrEmpty(ip))
                    ip = GetIP();
                var ipAddress = IPAddress.Parse(ip);

                while (!_stopListening)
                {
                    if (tcpListener == null)
                    {
                        // A failed bind is retried every 5 seconds until it succeeds or a stop is
                        // requested.
                        try
                        {
                            Trace.WriteLine("Listening: " + ip + " Port: " + _listenPort);
                            tcpListener = new TcpListenerEx(ipAddress, _listenPort);
                            tcpListener.Start();
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("Exception opening listener socket, Address: " + ip + " Port: " + _listenPort + " Exception: " + ex);
                            tcpListener = null;
                            Thread.Sleep(5000);
                            continue;
                        }
                    }

                    // We are having problems after some time of listening with the listener not being active
                    // can't reproduce locally, so we will try and check it is not active after each connection failure
                    // and restart it
                    try
                    {
                        if (!tcpListener.Active)
                        {
                            Trace.WriteLine("Listener Not Active, start Listening: " + ip + " Port: " + _listenPort);
                            tcpListener.Start();
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Exception: " + ex.Message);
                    }

                    //listen for a msg
                    if (tcpListener != null)
                    {
                        TcpClient tcpClient = null;
                        bool msgReceived = false;

                        CancellationTokenSource cts = new CancellationTokenSource();

                        // AcceptTcpClient blocks, so it runs on its own task while a second task
                        // polls the stop flag every 20 ms. Whichever finishes first decides
                        // whether a client is handled.
                        var task = Task.Run(() => tcpListener.AcceptTcpClient());

                        var cancelTask = Task.Run(async () =>
                        {
                            while (!_stopListening && !cts.IsCancellationRequested)
                                await Task.Delay(20);
                        });

                        // Pass the task to Task.WhenAny and await the result.
                        if (await Task.WhenAny(task, cancelTask) == task)
                        {
                            // Cancelling ends the polling task once a client has arrived. If the
                            // accept itself failed, reading Result throws and the outer catch ends
                            // the listener.
                            cts.Cancel();
                            tcpClient = task.Result;
                        }

                        // A null client here means a stop was requested before a connection
                        // arrived; the loop condition then exits.
                        if (tcpClient != null)
                        {
                            var cmdBuffer = new byte[MaxMessageSize];
                            var toClientStream = tcpClient.GetStream();
                            var cmdRec = string.Empty;

                            try
                            {
                                cmdRec = ReadData(cmdBuffer, toClientStream);

                                Trace.WriteLine("Halo Event: " + cmdRec);

                                var haloData = new HaloMessage();

                                // Needs at least two fields. For example, "set|D1|E|5|7" sets
                                // Alarmed, device "D1", description "E", threshold "5" and value
                                // "7", while "reset|D1" only clears Alarmed and names the device.
                                // An unrecognised first field still reaches the callback, with
                                // both flags false.
                                var split = cmdRec.Split('|');
                                if (split.Length > 1)
                                {
                                    if (split[0] == "set")
                                    {
                                        haloData.Alarmed = true;
                                    }
                                    else if (split[0] == "reset")
                                    {
                                        haloData.Alarmed = false;
                                    }
                                    else if (split[0] == "heartbeat")
                                    {
                                        haloData.Alive = true;
                                    }

                                    haloData.DeviceIdentifier = TrimString(split[1]);
                                    if (split.Length > 4)
                                    {
                                        haloData.EventDescription = TrimString(split[2]);
                                        haloData.Threshold = TrimString(split[3]);
                                        haloData.Value = TrimString(split[4]);
                                    }

                                    if (_alarmStateChangeCallback != null)
                                    {
                                        _alarmStateChangeCallback(haloData);
                                    }

                                    msgReceived = true;
                                }
                                else
                                {
                                    // Text without a '|', including an empty read, produces no
                                    // callback.
                                    msgReceived = false;
                                }
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine("Exception: " + ex.Message);
                            }

                            if (!msgReceived)
                            {
                                tcpClient?.Close();
                                tcpClient = null;
                            }
                        }
                        else
                        {
                            Trace.WriteLine("TCP Client is null, failed to read TCP");
                        }

                        // Every connection is closed after one message, so each message needs its
                        // own connection.
                        tcpClient?.Close();
                        tcpClient = null;
                    }
                    else
                    {
                        Thread.Sleep(20);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in AccessControlIPCServer.ListenIPC: " + ex.Message);
            }

            // Stopping the listener releases the port when the loop ends, whether through a stop
            // request or an exception.
            if(tcpListener != null)
                tcpListener.Stop();

            tcpListener = null;
        }

        /// <summary>
        /// Trims only newline, carriage return and space from both ends; tabs and inner characters
        /// remain.
        /// </summary>
        private string TrimString(string inString)
        {
            return inString.Trim('\n', '\r', ' ');
        }

        /// <summary>
        /// Reads one byte at a time until Read returns 0, so a message is complete only once the
        /// sender closes or shuts down its sending side. A message longer than the buffer makes
        /// Read throw. The catch then logs it and returns an empty string.
        /// </summary>
        private string ReadData(byte[] cmdBuffer, System.IO.Stream stream)
        {
            var cmdRec = "";

            try
            {
                // read message
                if (stream.CanRead)
                {
                    var totalBytes = 0;
                    var process = false;
                    while (!process)
                    {
                        var numBytesRead = stream.Read(cmdBuffer, totalBytes, 1);
                        if (numBytesRead == 0)
                        {
                            process = true;
                        }
                        totalBytes += numBytesRead;
                    }

                    // Bytes are decoded as ASCII, so values above 127 become '?'.
                    cmdRec = System.Text.Encoding.ASCII.GetString(cmdBuffer, 0, totalBytes);
                }

                return cmdRec;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in ReadData: " + ex.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the first IPv4 address in the host's DNS entry, or an empty string when there is
        /// none.
        /// </summary>
        private string GetIP()
        {
            var address = string.Empty;

            var host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (var ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    address = ip.ToString();
                    break;
                }
            }
            return address;
        }

        #endregion //Methods
    }
}
