// Tests of the event program (VxEventServer): VxEventHandler as Program.Start creates it from XML files.
// Behind the licence check the stand-in's system goes into _vxSystem, then Initialize runs and the resubscribe
// flag is raised, as ForceReconnect does after a login. Modbus stand-ins 127.0.0.4-.7, Halo 127.0.0.1:9195/6.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using ModbusDevice;
using VxEvents;
using VxSdk;
using VxSdkNet;
using Xunit;
using Program = VxEvents.Program;
using Layouts = VxSdkNet.Monitor.Layouts;

namespace Tests;

public class EventHandlerTests
{
    const string Active = "external/alarm_active", Cleared = "external/alarm_cleared";
    const string Offline = "external/device_offline", Online = "external/device_online";
    /// <summary>
    /// Builds the data source id of camera n as the assertions compare it; Ds(2) gives
    /// 6f1c2a10-0002-4c1e-9a51-000000000002, and the single-digit concatenation keeps that shape
    /// only for n from 0 to 9.
    /// </summary>
    static string Ds(int n) => "6f1c2a10-000" + n + "-4c1e-9a51-00000000000" + n;

    // XML pieces of the configuration files
    static string X(string tag, object value) => "<" + tag + ">" + value + "</" + tag + ">";
    /// <summary>
    /// Alarm-side situation: AlarmState is the input state it belongs to, 1 when the input is
    /// raised and 0 when it clears, followed by any Property and Command elements.
    /// </summary>
    static string Sit(int state, string type, params string[] inner) => X("Situation", X("AlarmState", state) + X("Type", type) + string.Concat(inner));
    /// <summary>
    /// Subscription-side situation has no AlarmState; incoming events are matched on its Type and
    /// on whatever filter elements follow.
    /// </summary>
    static string Sub(string type, params string[] inner) => X("Situation", X("Type", type) + string.Concat(inner));
    static string Prop(string key, string value) => X("Property", X("Key", key) + X("Value", value));
    /// <summary>
    /// Each field is written as Name=Value and split at '=' into an element, so
    /// Cmd("setrelaystate", "Relay=2") gives a Command holding Name setrelaystate and Relay 2; only
    /// the text between the first and second '=' becomes the value.
    /// </summary>
    static string Cmd(string name, params string[] fields) =>
        X("Command", X("Name", name) + string.Concat(fields.Select(f => f.Split('=')).Select(f => X(f[0], f[1]))));
    static string Alarm(string name, params string[] situations) => X("Alarm", X("Name", name) + string.Concat(situations));
    /// <summary>
    /// Raised with device_offline when a device cannot be read or misses its heartbeat, and cleared
    /// with device_online; the tests read its CurrentState to see which happened.
    /// </summary>
    static string OffLineAlarm => X("OffLineAlarm", X("Name", "offline") + Sit(1, Offline) + Sit(0, Online));
    static string Custom(string type, params string[] inner) => X("CustomSituation", X("SituationType", type) + string.Concat(inner));
    /// <summary>
    /// DeviceIP is the key the handler uses for the device, and for the TCP-message device type it
    /// is a name such as halo-7 rather than an address.
    /// </summary>
    static string Device(string ip, string type, params string[] inner) => X("AlarmDevice", X("DeviceIP", ip) + X("DeviceType", type) + string.Concat(inner));

    /// <summary>
    /// Polls the condition every 20 ms for up to five seconds, then asserts it once more so a
    /// timeout fails with the given description.
    /// </summary>
    static void Until(Func<bool> condition, string what)
    {
        Func<bool> safe = () => { try { return condition(); } catch (Exception) { return false; } };   // lists change meanwhile
        for (var end = DateTime.Now.AddSeconds(5); !safe() && DateTime.Now < end;)
            Thread.Sleep(20);
        // This last call is not wrapped, so an exception thrown by the condition at the deadline
        // surfaces as the failure instead of being counted as false.
        Assert.True(condition(), "Timed out waiting for " + what);
    }

    // One Halo message: a connection that sends it and closes.
    static void SendHalo(int port, string message) => Until(() =>
    {
        try
        {
            // Until retries while the connection is refused, which covers a listener thread that
            // is not yet bound; each attempt opens a fresh connection, sends the whole message as
            // ASCII and closes it when the using ends.
            using (var client = new TcpClient("127.0.0.1", port))
                client.Client.Send(Encoding.ASCII.GetBytes(message));
            return true;
        }
        catch (SocketException) { return false; }
    }, "the Halo listener");

    /// <summary>
    /// Serves as soon as it is constructed and stops on Dispose, so a using block bounds its life;
    /// tests also call Stop and Start directly to take the device off line and back.
    /// </summary>
    sealed class ModbusUnit : ModbusServer, IDisposable
    {
        public ModbusUnit(string address) : base(address) { Start(); }
        public void Dispose() => Stop();
    }

    // A handler started by Program.Start, behind the licence check unless told otherwise.
    sealed class Run : IDisposable
    {
        /// <summary>
        /// The user name and password are the ones the SDK login accepts, and IntegrationPort 8085
        /// is the port the registered integration device is expected to carry.
        /// </summary>
        public readonly VxEventMonitorServiceSettings Settings = new VxEventMonitorServiceSettings(new NameValueCollection {
            { "VxCoreAddress", "127.0.0.1" }, { "VxCorePort", "443" }, { "IntegrationPort", "8085" }, { "UserName", "admin" }, { "Password", "admin-pass" } });
        public readonly VxEventHandler Handler;
        /// <summary>
        /// Null when behindCheck is false; Dispose allows for that.
        /// </summary>
        public readonly VXSystem System;

        /// <summary>
        /// Writes up to three XML files into a fresh temporary folder, starts the handler on that
        /// folder or on folder when given, and deletes the folder right after Start returns, so
        /// Start must have read the files by then.
        /// </summary>
        public Run(string alarms = "", string subscriptions = null, string custom = null, bool behindCheck = true, Action<Run> prepare = null, string folder = null)
        {
            var temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "EventHandlerTests-" + Guid.NewGuid())).FullName;
            // AlarmConfiguration is written even when empty, the other two only when given; each
            // file is named after its root tag, which the Substring cuts out, so the Subscriptions
            // document lands in Subscriptions.xml.
            foreach (var file in new[] { X("AlarmConfiguration", alarms), subscriptions == null ? null : X("Subscriptions", subscriptions), custom == null ? null : X("CustomSituations", custom) })
                if (file != null)
                    File.WriteAllText(Path.Combine(temp, file.Substring(1, file.IndexOf('>') - 1) + ".xml"), file);
            Handler = Program.Start(Settings, folder ?? temp);
            Directory.Delete(temp, true);
            // Without the check the handler keeps running with no system, which is how the sample
            // test sees it unconnected.
            if (!behindCheck)
                return;
            try
            {
                System = TestSystem.Open();
                // prepare runs before the system is handed to the handler, so data it adds is
                // already there when Initialize reads the system.
                prepare?.Invoke(this);
                // Order matters: _vxSystem must hold the system before Initialize uses it, and
                // raising _needToResubscribe afterwards makes the handler subscribe
                // asynchronously, hence the wait below.
                Set("_vxSystem", System);
                Call("Initialize");
                Set("_needToResubscribe", true);
                // Only when subscriptions were configured, since otherwise no subscriber ever
                // appears and the wait would time out.
                if (subscriptions != null)
                    Until(() => Data.Subscribers.Count > 0, "the subscription");
            }
            catch
            {
                Dispose();   // else its threads keep the runner alive
                throw;
            }
        }

        /// <summary>
        /// Reach the handler's private fields by name; a misspelt name gives a null FieldInfo and
        /// so a NullReferenceException.
        /// </summary>
        public object Get(string name) => TestSystem.Field(typeof(VxEventHandler), name).GetValue(Handler);
        public void Set(string name, object value) => TestSystem.Field(typeof(VxEventHandler), name).SetValue(Handler, value);
        /// <summary>
        /// Finds only parameterless non-public instance methods and returns their boxed result, or
        /// null for a void method.
        /// </summary>
        public object Call(string name) => typeof(VxEventHandler).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(Handler, null);
        /// <summary>
        /// The handler's own list, not a copy, so later reads show state changed by its threads.
        /// </summary>
        public List<AlarmDevice> Devices => (List<AlarmDevice>)Get("_alarmDevices");

        // The stand-in system's state behind the VXSystem.
        public unsafe SystemData Data
        {
            get
            {
                // Dereferences the VXSystem's native _system pointer as an int key into the static
                // _objects dictionary of NativeMethods, reading it under that dictionary's lock.
                var objects = (IDictionary)TestSystem.Field(typeof(NativeMethods), "_objects").GetValue(null);
                lock (objects)
                    return (SystemData)objects[*(int*)TestSystem.GetPointer(System, "_system")];
            }
        }

        /// <summary>
        /// Situation types of all events the system has received, in arrival order, whether raised
        /// by the handler or injected.
        /// </summary>
        public string[] Events => Data.Events.Select(e => e.SituationType).ToArray();
        public string[] Bookmarks => Data.Bookmarks.Select(b => b.Description).ToArray();
        /// <summary>
        /// Single throws when no monitor, or more than one, has that number.
        /// </summary>
        public MonitorData Monitor(int number) => Data.Monitors.Single(m => m.Number == number);

        // What RunCommands writes for one typed command, without the leading help line.
        public string Say(string command)
        {
            var output = new StringWriter();
            Program.RunCommands(Handler, new StringReader(command), output);
            // RunCommands writes the help text and a newline before the reply, so cutting
            // Program.Help.Length plus the newline length leaves only the reply to the one
            // command; it returns once the reader is exhausted.
            return output.ToString().Substring(Program.Help.Length + Environment.NewLine.Length);
        }

        // An event from another EvroNor client, handed to the subscribers.
        public void Inject(string type, string source, params string[] properties)
        {
            // Properties are given as key=value and split at '='; the assertion only proves the
            // system took the event, so callers wait with Until for the commands that follow.
            var newEvent = new NewEvent { SituationType = type, SourceDeviceId = source, Time = DateTime.UtcNow };
            newEvent.Properties.AddRange(properties.Select(p => p.Split('=')).Select(p => new KeyValuePair<string, string>(p[0], p[1])));
            Assert.Equal(Results.Value.OK, System.InjectEvent(newEvent));
        }

        public void Dispose()
        {
            // The handler is disposed before the system it may still be using; System is null when
            // the check was skipped.
            Handler.Dispose();
            System?.Dispose();
        }
    }

    // The shipped sample folder, started as the program starts, until quit.
    [Fact]
    public void StartsFromTheSampleConfiguration_AndTakesCommandsUntilQuit()
    {
        // The sample files are looked for next to the test assembly; CodeBase is a URI, so
        // LocalPath turns it into a file path.
        var folder = Path.GetDirectoryName(new Uri(typeof(EventHandlerTests).Assembly.CodeBase).LocalPath);
        using (var run = new Run(folder: folder, behindCheck: false))
        {
            // Three devices, in the order the sample file lists them.
            Assert.Equal(new[] { "127.0.0.2", "127.0.0.3", "halo-1" }, run.Devices.Select(d => d.DeviceIP));
            // Three subscriptions and two custom situations are read from the sample.
            Assert.Equal(new[] { 3, 2 }, new[] { ((IList)run.Get("_subscriptionsAndActionsList")).Count, ((IList)run.Get("_customSituations")).Count });
            // The polling and state-change threads are already running after Program.Start,
            // without Initialize having been called.
            Assert.True(((Thread)run.Get("_pollAlarmThread")).IsAlive && ((Thread)run.Get("_handleAlarmStateChangesThread")).IsAlive);

            var output = new StringWriter();
            // Commands are read one per line; quit ends the loop, so the status after it never
            // runs.
            Program.RunCommands(run.Handler, new StringReader("status\noffline\nbogus\nquit\nstatus\n"), output);
            // Splitting by a text gives one more piece than its occurrences, so 3 below means help
            // twice and 2 means status once.
            var text = output.ToString();
            Assert.Contains("Listening for Events", text);
            Assert.Contains("NOT connected to EvroNor", text);   // the licence check
            Assert.Contains("Alarm device at halo-1 ONLINE", text);
            // help at the start and for bogus; no status after quit
            Assert.Equal(new[] { 3, 2 }, new[] { Program.Help, "VxEventHandler status" }.Select(t => text.Split(new[] { t }, StringSplitOptions.None).Length));

            // After quit the program disposes the handler, which ends its threads.
            var threads = new[] { "_pollAlarmThread", "_handleAlarmStateChangesThread", "_refreshDataThread" }.Select(name => (Thread)run.Get(name)).ToArray();
            run.Handler.Dispose();
            // IsAlive is false right after Dispose, so Dispose waits for each thread to end rather
            // than only signalling it.
            Assert.All(threads, thread => Assert.False(thread.IsAlive));
        }
    }

    // An input raises the alarm, injects its situation, runs its relay command; a failed read raises OffLineAlarm.
    // An input with no situation for its new state is only traced; after the licence expired the commands still run.
    [Fact]
    public unsafe void ModbusInput_RaisesAlarmAndSetsRelay_AndADeviceGoesOffAndOnLine()
    {
        using (var device = new ModbusUnit("127.0.0.4"))
        using (var run = new Run(Device("127.0.0.4", "moxa", X("NumberOutputs", 2), OffLineAlarm, Alarm("Door",
            Sit(1, Active, Prop("input", "Door"), Cmd("setrelaystate", "Relay=2", "State=1", "DeviceIP=127.0.0.4")),
            Sit(0, Cleared, Prop("input", "Door"), Cmd("setrelaystate", "Relay=2", "State=0", "DeviceIP=127.0.0.4"))), Alarm("Window"))))
        {
            // The only configured device; its alarms list follows the order of the Alarm elements,
            // Door then Window.
            var alarmDevice = run.Devices[0];
            // Input 1 belongs to Window, which has no situations, so its change is tracked but
            // injects nothing; input 0 drives Door.
            device.DiscreteInputs[1] = true;
            device.DiscreteInputs[0] = true;
            Until(() => device.Coils[17], "relay 2 on");   // Adam addresses: relay 2 is coil 00018
            device.DiscreteInputs[0] = false;
            Until(() => !device.Coils[17], "relay 2 off");

            // Stopping the server makes reads fail, which raises OffLineAlarm; starting it again
            // clears it.
            device.Stop();
            Until(() => alarmDevice.OffLineAlarm.CurrentState == 1, "offline");
            device.Start();
            Until(() => alarmDevice.OffLineAlarm.CurrentState == 0, "online again");
            // Exactly four events, which shows the Window change added none.
            Until(() => run.Events.Length == 4, "four events");
            Assert.Equal(new[] { Active, Cleared, Offline, Online }, run.Events);
            var raised = run.Data.Events[0];
            // Raised events carry the integration id the handler took for itself as their source
            // device.
            Assert.Equal(run.Settings.IntegrationId, raised.SourceDeviceId);
            // Only the situation's configured properties are sent with the event.
            Assert.Equal("input=Door", string.Join(",", raised.Properties.Select(p => p.Key + "=" + p.Value)));
            // Window's state is still recorded even though it raised nothing.
            Assert.Equal(1, alarmDevice.alarms[1].CurrentState);

            // A licence-expired internal event is made by writing its type into the native struct
            // behind InternalEvent.
            var expired = new InternalEvent();
            ((VxInternalEvent*)TestSystem.GetPointer(expired, "_internalEvent"))->type = (int)InternalEvent.EventType.SystemLicenseExpired;
            run.Handler.OnInternalEvent(expired);
            // The handler drops its system on expiry, yet the next input change below still
            // reaches the relay.
            Assert.Null(run.Get("_vxSystem"));
            device.DiscreteInputs[0] = true;
            Until(() => device.Coils[17], "relay 2 on after the licence expired");
        }
    }

    // The device types: maxibus reads holding registers, an unknown type falls back to moxa.
    [Fact]
    public void MaxibusAndUnknownTypes_ArePolledByTheirDrivers()
    {
        using (var maxibus = new ModbusUnit("127.0.0.5"))
        using (var unknown = new ModbusUnit("127.0.0.6"))
        using (var run = new Run(Device("127.0.0.5", "Maxibus", X("NumberInputs", 1), X("StartHolding", "0x100"), Alarm("Panel", Sit(1, Active), Sit(0, Cleared)))
            + Device("127.0.0.6", "sm4000", X("NumberInputs", 1), Alarm("Gate", Sit(1, Active), Sit(0, Cleared))), behindCheck: false))
        {
            // Register 0x100 is the StartHolding address configured for the first device; a
            // nonzero value 0x80 there is expected to raise its single input.
            maxibus.HoldingRegisters[0x100] = 0x80;
            // The second device's type has no driver of its own, and its discrete input is still
            // read.
            unknown.DiscreteInputs[0] = true;
            Until(() => run.Devices.All(d => d.alarms[0].CurrentState == 1), "both alarms");
        }
    }

    // Set, reset and heartbeat over TCP; blank threshold/value properties filled; heartbeat timeout.
    [Fact]
    public void HaloMessages_ChangeTheAlarm_AndAMissedHeartbeatRaisesOffLine()
    {
        // The listen address and port come from the alarm file itself, at its top level.
        using (var run = new Run(X("HaloListenIp", "127.0.0.1") + X("HaloListenPort", 9195) + Device("halo-7", "halo", OffLineAlarm, Alarm("Vape",
            Sit(1, Active, Prop("event", "Vape"), Prop("threshold", ""), Prop("value", "")),
            Sit(0, Cleared, Prop("event", "Vape"), Prop("value", ""))))))
        {
            var halo = run.Devices[0];
            // Fields are separated by '|': action, device name, event, then two numbers; the
            // expected properties show the fourth fills the blank threshold and the fifth the
            // blank value.
            SendHalo(9195, "set|halo-7|Vape|50|73");
            Until(() => halo.alarms[0].CurrentState == 1, "set");
            // A trailing CR LF is accepted; the cleared situation has no threshold property, so
            // only value=12 is filled.
            SendHalo(9195, "reset|halo-7|Vape|50|12\r\n");
            Until(() => halo.alarms[0].CurrentState == 0, "reset");
            // Backdating the private heartbeat deadline forces the timeout without waiting for it.
            TestSystem.Field(typeof(AlarmDevice), "_heartBeatTimeOut").SetValue(halo, DateTime.Now.AddSeconds(-1));
            Until(() => halo.OffLineAlarm.CurrentState == 1, "heartbeat timeout");
            // A heartbeat message alone brings the device back online.
            SendHalo(9195, "heartbeat|halo-7");
            Until(() => halo.OffLineAlarm.CurrentState == 0, "heartbeat");

            Until(() => run.Events.Length == 4, "four events");
            Assert.Equal(new[] { Active, Cleared, Offline, Online }, run.Events);
            Func<int, string> properties = i => string.Join(",", run.Data.Events[i].Properties.Select(p => p.Key + "=" + p.Value));
            Assert.Equal("event=Vape,threshold=50,value=73", properties(0));
            Assert.Equal("event=Vape,value=12", properties(1));
        }
    }

    // Each typed command hands on to the handler.
    [Fact]
    public void TypedCommands()
    {
        using (var device = new ModbusUnit("127.0.0.7"))
        using (var run = new Run(Device("127.0.0.7", "moxa", X("NumberOutputs", 3), OffLineAlarm, Alarm("Door 7", Sit(1, Active), Sit(0, Cleared))),
            subscriptions: Sub(Active, Cmd("bookmark", "Camera=1"))))
        {
            // Until covers the status text while the subscription list fills; the reply lists each
            // subscribed type indented under Subscriptions.
            Until(() => run.Say("status").Contains("Connected to EvroNor\nSubscriptions:\n   " + Active), "status with the subscription");
            // debug sets _debugLevel, and a non-numeric level gives an Error reply.
            Assert.Equal("Debug level 3", run.Say("debug 3").Trim());
            Assert.Equal(3, run.Get("_debugLevel"));
            Assert.StartsWith("Error: ", run.Say("debug x"));
            // With no argument camera lists every camera; with text it matches part of a name, so
            // Car finds camera 2.
            Assert.Contains("Camera 4 : Server Room", run.Say("camera"));
            Assert.StartsWith("Camera 2 : Car Park PTZ\r\nId   : " + Ds(2), run.Say("camera Car"));
            Assert.StartsWith("Camera Garden  Not Found", run.Say("camera Garden"));
            // monitor matches on part of the name the same way, and the reply gives the monitor's
            // id.
            Assert.StartsWith("Monitor 2 : Control Room Right\r\nId   : mon-0002", run.Say("monitor Right"));
            Assert.StartsWith("Monitor Atrium  Not Found", run.Say("monitor Atrium"));
            Assert.Contains("\nsystem/video_loss\n", run.Say("situations"));

            // relay 2 maps to coil index 17 on the addressed device, which the next assertion
            // reads.
            Assert.StartsWith("Relay set", run.Say("relay 2 on 127.0.0.7"));
            Assert.True(device.Coils[17]);
            // outputs lists each of the three configured relays with its state.
            Assert.Contains("outputs: \n   Relay 1:   0\n   Relay 2:   1\n   Relay 3:   0", run.Say("outputs"));
            Assert.StartsWith("Relay set", run.Say("relay 2 off"));   // no address: the first device
            Assert.False(device.Coils[17]);
            // An address no device has leaves the relay unset.
            Assert.StartsWith("Relay not set", run.Say("relay 2 on 127.0.0.99"));

            // save 9 fails because no monitor 9 exists; the first restore of monitor 1 uses the
            // saved state and the second finds none left.
            Assert.StartsWith("Monitor state saved", run.Say("save 1"));
            Assert.StartsWith("Monitor not found", run.Say("save 9"));
            Assert.StartsWith("Monitor state restored", run.Say("restore 1"));
            Assert.StartsWith("No saved state restored", run.Say("restore 1"));

            // offline reports each device's online state, and this one is reachable.
            Assert.Contains("Alarm device at 127.0.0.7 ONLINE", run.Say("offline"));
            device.DiscreteInputs[0] = true;
            // inputs lists each configured alarm with its current state, once the poll has picked
            // up input 0.
            Until(() => run.Say("inputs").Contains("Alarm device at 127.0.0.7 configured inputs: \n   Door 7 State: 1"), "input shown");
        }
    }

    // The integration device is added; custom situations added, updated, or re-added for another source device.
    [Fact]
    public void RegistersTheIntegration_AndAddsOrUpdatesCustomSituations()
    {
        using (var run = new Run(custom:
            Custom("external/halo_alert", X("Name", "Halo Sensor Alert") + X("Severity", 2) + X("SourceDeviceId", "USE_INTEGRATION_ID") + X("SnoozeIntervals", "60,300")) +
            Custom(Active, X("Name", "Door Alarm") + X("AckNeeded", "false") + X("Log", "true") + X("Notify", "true") + X("Severity", 1) + X("SnoozeIntervals", "30")) +
            Custom(Offline, X("Name", "Alarm Device Offline") + X("SourceDeviceId", "USE_INTEGRATION_ID"))))
        {
            // Exactly one Integration device exists, added by Initialize with the name, port and
            // model checked below.
            var device = run.Data.Devices.Single(d => d.Type == "Integration");
            Assert.Equal(new object[] { "VX Event Monitor Service", 8085, "VX-SKU-EMS" }, new object[] { device.Name, device.Port, device.Model });
            // The handler takes the added device's id as its IntegrationId.
            Assert.Equal(device.Id, run.Settings.IntegrationId);

            var halo = run.Data.Situations.Single(s => s.Type == "external/halo_alert");
            // USE_INTEGRATION_ID is replaced by the integration device's id, and "60,300" becomes
            // two snooze intervals.
            Assert.Equal(new object[] { "Halo Sensor Alert", 2, device.Id }, new object[] { halo.Name, halo.Severity, halo.SourceDeviceId });
            Assert.Equal(new[] { 60, 300 }, halo.SnoozeIntervals);
            // Active already exists in the system, so its name, acknowledgement, severity and
            // snooze intervals are updated in place.
            var active = run.Data.Situations.Single(s => s.Type == Active);
            Assert.Equal(new object[] { "Door Alarm", false, 1 }, new object[] { active.Name, active.IsAckNeeded, active.Severity });
            Assert.Equal(new[] { 30 }, active.SnoozeIntervals);
            // Offline moves to the integration device as its source.
            Assert.Equal(device.Id, run.Data.Situations.Single(s => s.Type == Offline).SourceDeviceId);
            Assert.Contains("external/halo_alert", run.Handler.GetSituationTypes());   // the cache was read again
        }
    }

    // An integration device of this host with port 0 is adopted, not added again.
    [Fact]
    public void AdoptsAnExistingIntegrationDeviceWithPortZero()
    {
        // prepare adds an Integration device with this host's address, taken from the handler's
        // GetLocalIPv4, and port 0 before Initialize runs.
        using (var run = new Run(prepare: r => r.Data.Devices.Add(new DeviceData {
            Id = "dev-ems", Name = "VX Event Monitor Service", Ip = (string)r.Call("GetLocalIPv4"), Type = "Integration", Port = 0, Version = "0.1" })))
        {
            var device = run.Data.Devices.Single(d => d.Type == "Integration");
            // Adopted: its id becomes the IntegrationId, its port is set to IntegrationPort and
            // its version to the handler assembly's version.
            Assert.Equal(new object[] { "dev-ems", 8085, typeof(VxEventHandler).Assembly.GetName().Version.ToString() }, new object[] { run.Settings.IntegrationId, device.Port, device.Version });
        }
    }

    // A matching event runs its commands.
    [Fact]
    public void AMatchingEventRunsItsCommands()
    {
        // Today's weekday with 00:00 to 23:59, the same source device and AckNeeded, which
        // injected events carry, all match the event below.
        using (var run = new Run(subscriptions: Sub(Active, Prop("input", "Door 1"), X("AckState", "AckNeeded"), X("SourceDeviceId", "dev-0001"),
            X("ValidTimeFilter", X("DaysOfWeek", DateTime.Now.DayOfWeek) + X("StartTime", "00:00") + X("EndTime", "23:59")),
            Cmd("bookmark", "Camera=2", "Description=matched"))))
        {
            // The extra zone property does not stop the match; only configured properties are
            // compared.
            run.Inject(Active, "dev-0001", "input=Door 1", "zone=North");
            Until(() => run.Bookmarks.Contains("matched"), "the bookmark");
            // Camera=2 resolves to camera 2's data source.
            Assert.Equal(Ds(2), run.Data.Bookmarks.Single().DataSourceId);
        }
    }

    // The type, properties, ack state, source device and ValidTimeFilter each reject an event.
    [Fact]
    public void EachFilterRejectsANonMatchingEvent()
    {
        // Always differs from today: days below 28 give the next day, 28 gives 1, and 29 to 31
        // give 2 to 4, e.g. 15 gives 16 and 31 gives 4.
        var otherDay = DateTime.Now.Day % 28 + 1;
        Func<string, string> bookmark = name => Cmd("bookmark", "Camera=1", "Description=" + name);
        using (var run = new Run(subscriptions:
            Sub(Cleared, bookmark("type")) +
            Sub(Active, Prop("input", "Door 2"), bookmark("property")) +
            Sub(Active, X("AckState", "Acked"), bookmark("ack")) +
            Sub(Active, X("SourceDeviceId", "dev-0002"), bookmark("source")) +
            Sub(Active, X("ValidTimeFilter", X("DaysOfMonth", otherDay)), bookmark("days")) +
            Sub(Active, bookmark("control"))))
        {
            // Each entry above differs from this event in one respect only, apart from the control
            // entry, which has no filter.
            run.Inject(Active, "dev-0001", "input=Door 1");
            Until(() => run.Bookmarks.Contains("control"), "the control entry's bookmark");
            // Only control, so every one of the five filters rejected the event.
            Assert.Equal(new[] { "control" }, run.Bookmarks);
        }
    }

    // A situation with several properties matches only when every one of them matches.
    [Fact]
    public void EveryConfiguredPropertyMustMatch()
    {
        using (var run = new Run(subscriptions:
            Sub(Active, Prop("input", "Door 2"), Prop("zone", "North"), Cmd("bookmark", "Camera=1", "Description=first property differs")) +
            Sub(Active, Cmd("bookmark", "Camera=1", "Description=control"))))
        {
            // zone matches but input does not, so the first entry must not fire.
            run.Inject(Active, "dev-0001", "input=Door 1", "zone=North");
            Until(() => run.Bookmarks.Contains("control"), "the control entry's bookmark");
            Assert.Equal(new[] { "control" }, run.Bookmarks);
        }
    }

    // Each command's effect on the system, from matched events.
    [Fact]
    public void CommandsChangeTheSystem()
    {
        using (var run = new Run(subscriptions:
            Sub(Active, Cmd("savemonitorstate", "Monitor=1"), Cmd("setlayout", "Monitor=1", "Layout=3x3"),
                Cmd("displaycamera", "Monitor=1", "Cell=3", "Camera=4"), Cmd("displaycamera", "Monitor=1", "Cell=4", "Camera=3", "PreviousSeconds=30"),
                Cmd("disconnectcamera", "Monitor=1", "Cell=1"), Cmd("gotopreset", "Camera=2", "Preset=Barrier"), Cmd("bookmark", "Camera=1")) +
            Sub(Cleared, Cmd("runpattern", "Camera=2", "Pattern=Perimeter Tour"), Cmd("restoremonitorstate", "Monitor=1"), Cmd("bookmark", "Camera=3", "Description=restored"))))
        {
            // No properties are needed, as these subscriptions filter on type only.
            run.Inject(Active, "dev-0001");
            Until(() => run.Bookmarks.Length == 1, "the first bookmark");
            var monitor = run.Monitor(1);
            Assert.Equal((int)Layouts.CellLayout3x3, monitor.Layout);
            // Cell numbers are 1-based: Cell=1 empties the first cell, cells 3 and 4 show cameras
            // 4 and 3, and the second cell keeps its earlier camera.
            Assert.Equal(new[] { "", Ds(2), Ds(4), Ds(3) }, monitor.Cells.Select(c => c.DataSourceId));
            // An empty time means live video.
            Assert.Equal("", monitor.Cells[2].Time);   // live
            var back = DateTime.UtcNow - DateTime.Parse(monitor.Cells[3].Time, null, System.Globalization.DateTimeStyles.AdjustToUniversal);
            // PreviousSeconds=30 starts playback about 30 seconds back; the range allows for
            // processing delay.
            Assert.InRange(back.TotalSeconds, 29, 40);
            // DataSources[1] is camera 2, whose position the preset set.
            Assert.Equal("Barrier", run.Data.DataSources[1].PtzPosition);
            var bookmark = run.Data.Bookmarks[0];
            // With no Description the bookmark text is "EventMonitor situation: " followed by the
            // type.
            Assert.Equal(new[] { Ds(1), "EventMonitor situation: " + Active }, new[] { bookmark.DataSourceId, bookmark.Description });

            run.Inject(Cleared, "dev-0001");
            Until(() => run.Bookmarks.Contains("restored"), "the second bookmark");
            // The pattern overwrote the preset position.
            Assert.Equal("Perimeter Tour", run.Data.DataSources[1].PtzPosition);
            // Restore brings back the 2x2 layout saved before setlayout, with the earlier cells
            // and every cell live.
            Assert.Equal((int)Layouts.CellLayout2x2, monitor.Layout);
            Assert.Equal(new[] { Ds(1), Ds(2), "", "" }, monitor.Cells.Select(c => c.DataSourceId));
            Assert.All(monitor.Cells, c => Assert.Equal("", c.Time));
        }
    }

    // Saving keeps the first snapshot until a restore; a restore leaves cells outside the saved layout alone.
    [Fact]
    public void SaveAndRestore_KeepTheFirstSnapshot_AndRestoreOnlyVisibleCells()
    {
        using (var run = new Run())
        {
            Assert.True(run.Handler.SaveMonitorState(2));   // 1x1 showing camera 3
            var monitor = run.Monitor(2);
            monitor.Layout = (int)Layouts.CellLayout2x2;
            monitor.Cells[0].DataSourceId = Ds(4);
            monitor.Cells[1].DataSourceId = Ds(1);
            // A second save while a snapshot is held leaves the first one in place.
            Assert.True(run.Handler.SaveMonitorState(2));
            Assert.True(run.Handler.RestoreMonitorState(2));
            Assert.Equal((int)Layouts.CellLayout1x1, monitor.Layout);
            // The 1x1 snapshot restores only the first cell to camera 3; the second cell, outside
            // that layout, keeps camera 1.
            Assert.Equal(new[] { Ds(3), Ds(1), "", "" }, monitor.Cells.Select(c => c.DataSourceId));
            Assert.False(run.Handler.RestoreMonitorState(2));
        }
    }

    /// <summary>
    /// Empty and null types are removed with order kept, and an array of only empty types ends up
    /// empty.
    /// </summary>
    [Fact]
    public void RemoveInvalidSubscriptionData_DropsEveryEntryWithoutAType()
    {
        var subscriptions = new Subscriptions { Situations = new[] { "", "a", "", null, "b", "" }.Select(t => new vxSituation { Type = t }).ToArray() };
        subscriptions.RemoveInvalidSubscriptionData();
        Assert.Equal(new[] { "a", "b" }, subscriptions.Situations.Select(s => s.Type));
        subscriptions = new Subscriptions { Situations = new[] { new vxSituation { Type = "" } } };
        subscriptions.RemoveInvalidSubscriptionData();
        Assert.Empty(subscriptions.Situations);
    }
}
