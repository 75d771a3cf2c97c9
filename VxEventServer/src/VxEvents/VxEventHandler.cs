/*
 * Connects a Vx video system to alarm I/O devices in both directions. On construction it logs in,
 * registers itself as an integration device, creates or updates the configured custom situations,
 * picks a driver for each alarm device and starts three threads. The poll thread reads device
 * inputs and drains Halo messages, queuing each input transition as an Alarm. The state-change
 * thread injects those as Vx events, runs the alarm's configured commands, retries the Vx event
 * subscription, and runs commands for Vx events that the SDK callback matched against the
 * configured situations. The refresh thread reloads the cached monitor, data source and situation
 * lists on fixed intervals and reconnects after the connection-restored flag is set; the
 * connection and caches are mostly accessed under _vxSystemLock, and Dispose stops the threads and
 * logs out.
 */
using EasyModbus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Net.Sockets;
using System.Collections;
using VxSdkNet;
using Advantech.Adam;
using System.Collections.Concurrent;

namespace VxEvents
{
    class VxEventHandler : IDisposable
    {
        /// <summary>
        /// Guards _vxSystem and the three cached lists. C# monitor locks are re-entrant, so helpers
        /// such as GetMonitor and GetVxSystem lock it again while their callers already hold it,
        /// and ForceReconnect can run from inside locked sections. When both locks are needed, this
        /// one is taken before _subscriptionsLock, as in UnSubscribeToVxEvents and
        /// SubscribeToVxEvents. Keeping that order avoids two threads waiting on each other.
        /// </summary>
        private object _vxSystemLock = new object();
        /// <summary>
        /// The logged-in connection. It is null before the first successful login, after a failed
        /// login (ConnectVxSystem nulls it through its ref parameter), after a licence expiry event
        /// and after Dispose. Only ForceReconnect, through ConnectVxSystem, assigns a new one.
        /// </summary>
        private VxSdkNet.VXSystem _vxSystem = null;
        /// <summary>
        /// Cached monitor list, used for lookups by monitor number. It is reloaded every 180 s by
        /// the refresh thread and on demand before a monitor state is saved. It is null between a
        /// reconnect and the next reload, so readers either test for null or rely on a catch.
        /// </summary>
        private List<VxSdkNet.Monitor> _monitors = null;
        /// <summary>
        /// Cached data sources (cameras), looked up by Number for commands and by Id in
        /// GetCameraInCell. It is null after a reconnect until the refresh thread reloads it.
        /// </summary>
        private List<DataSource> _datasources = null;
        /// <summary>
        /// Cached situation list. Subscriptions, custom-situation setup and event injection all
        /// look situation types up here, so while it is null none of them can find a type and each
        /// logs and gives up.
        /// </summary>
        private List<Situation> _situations = null;
        /// <summary>
        /// Custom situation definitions from configuration. It stays null when none were given,
        /// which makes LoadCustomSituations return at once.
        /// </summary>
        private List<CustomSituation> _customSituations = null;
        private VxEventMonitorServiceSettings _settings = null;
        /// <summary>
        /// Configured alarm devices. The list is filled once in the constructor and never replaced,
        /// so the poll thread, Dispose and the status methods iterate it without a lock. Alarm
        /// state inside it is changed only on the poll thread, which also handles Halo messages.
        /// </summary>
        private List<AlarmDevice> _alarmDevices = null;
        private string _systemID = string.Empty;
        /// <summary>
        /// Configured entries that tie a situation type and its filters to a list of commands. It
        /// is assigned only in the constructor, so the SDK callback, the subscription builder and
        /// the handler thread read it without a lock. It is null when no subscriptions were
        /// configured, and then no Vx event is ever matched.
        /// </summary>
        private List<vxSituation> _subscriptionsAndActionsList = null;
        /// <summary>
        /// Guards _subscriptions and the clearing of _needToResubscribe. GetStatus takes only this
        /// lock, to read the subscription list.
        /// </summary>
        private object _subscriptionsLock = new object();
        /// <summary>
        /// The situations from the last subscribe call that reported OK. A non-null value means the
        /// core holds a subscription, and UnSubscribeToVxEvents uses that to decide whether to call
        /// UnsubscribeToEvents at all.
        /// </summary>
        private List<Situation> _subscriptions = null;
        /// <summary>
        /// Set by a successful ForceReconnect and cleared only by a subscribe that reports OK. The
        /// handler thread checks it every 10 ms together with _nextSubscriptionTime.
        /// </summary>
        private bool _needToResubscribe = false;
        /// <summary>
        /// Verbosity of the Trace output. Most messages need a level above 0, event details above
        /// 1, device online and offline changes above 2, and raw input values above 3. SetDebug
        /// changes it at run time.
        /// </summary>
        private int _debugLevel = 0;
        /// <summary>
        /// Alarm transitions passed from the poll thread to the handler thread. The handler reads
        /// alarm.CurrentState when it dequeues, not the state at enqueue time. If the same alarm is
        /// queued twice before the handler runs, both entries are therefore handled with its latest
        /// state.
        /// </summary>
        private ConcurrentQueue<Alarm> _alarmStateChanges = new ConcurrentQueue<Alarm>();
        private Thread _pollAlarmThread = null;
        private Thread _handleAlarmStateChangesThread = null;
        private Thread _refreshDataThread = null;
        /// <summary>
        /// Set true only by Dispose. It is volatile so each thread loop sees the change on its next
        /// check without taking a lock.
        /// </summary>
        private volatile bool _stopping = false;
        /// <summary>
        /// Earliest time the handler thread may try to subscribe. ForceReconnect sets it 3 s ahead,
        /// and each attempt that does not report OK pushes it another 3 s.
        /// </summary>
        private DateTime _nextSubscriptionTime = DateTime.Now;
        /// <summary>
        /// Configured entries whose filters matched an incoming Vx event, passed from the SDK
        /// callback thread to the handler thread. One entry is queued per match.
        /// </summary>
        private ConcurrentQueue<vxSituation> _matchedVxEvents = new ConcurrentQueue<vxSituation>();
        /// <summary>
        /// Saved monitor layouts and cell sources waiting to be restored, at most one per monitor
        /// number. See SaveMonitorState and RestoreMonitorState.
        /// </summary>
        private List<MonitorState> _monitorStates = new List<MonitorState>();
        /// <summary>
        /// Set by the SystemConnectionRestored event and cleared only after a successful
        /// ForceReconnect. If the reconnect fails, it stays set and the refresh thread tries again
        /// 120 s later.
        /// </summary>
        private bool _forceReconnect = false;
        /// <summary>
        /// Listen address and port for the Halo listener. A port of 0, the default, means
        /// SetAlarmDrivers starts no listener.
        /// </summary>
        private string _haloListenIp = string.Empty;
        private int _haloListenPort = 0;
        /// <summary>
        /// Delegate handed to the Halo listener. It only enqueues, so message handling happens on
        /// the poll thread.
        /// </summary>
        private VxEventServer.AlarmListeners.HaloCallback _onHaloCallBack = null;
        private VxEventServer.AlarmListeners.HaloListener _haloListener = null;
        /// <summary>
        /// Halo messages from the listener thread, drained at the end of each poll cycle.
        /// </summary>
        private ConcurrentQueue<VxEventServer.AlarmListeners.HaloMessage> _haloEventQueue = new ConcurrentQueue<VxEventServer.AlarmListeners.HaloMessage>();

        /// <summary>
        /// Every step runs in one try, so an exception is logged and leaves the handler built only
        /// up to that step, possibly with no threads started. Drivers are assigned before the
        /// threads start, so the first poll cycle already sees them.
        /// </summary>
        public VxEventHandler(CustomSituations customSits, VxEventMonitorServiceSettings settings, AlarmConfiguration alarmConfiguration, Subscriptions subscriptions)
        {
            try
            {
                _settings = settings;
                _debugLevel = _settings.DebugLevel;
                if (customSits != null)
                {
                    _customSituations = customSits.customSituations.ToList();
                }
                if (subscriptions != null)
                {
                    if (subscriptions.Situations != null && subscriptions.Situations.Count() > 0)
                    {
                        // Invalid entries are removed before copying, and an empty subscription
                        // set leaves the list null, so no Vx events are matched.
                        subscriptions.RemoveInvalidSubscriptionData();
                        _subscriptionsAndActionsList = subscriptions.Situations.ToList();
                    }
                }

                // Initialize connects and registers before the alarm devices are set up. A failed
                // connection is only logged, and the threads still start and reconnect later.
                Initialize();

                if (alarmConfiguration != null && alarmConfiguration.alarmDevices != null)
                {
                    // The device array is copied once here. An empty HaloListenIp keeps the empty
                    // default, which is then passed to the listener unchanged.
                    _alarmDevices = alarmConfiguration.alarmDevices.ToList();
                    if (!string.IsNullOrEmpty(alarmConfiguration.HaloListenIp))
                    {
                        _haloListenIp = alarmConfiguration.HaloListenIp;
                    }
                    if (!string.IsNullOrEmpty(alarmConfiguration.HaloListenPort))
                    {
                        try
                        {
                            // A non-numeric port is ignored and leaves the port at 0, which
                            // disables the Halo listener.
                            _haloListenPort = Convert.ToInt32(alarmConfiguration.HaloListenPort);
                        }
                        catch
                        { }
                    }
                }
                else
                {
                    // With no alarm configuration an empty list is used, so the poll loop, the
                    // status methods and Dispose iterate nothing instead of failing on null.
                    _alarmDevices = new List<AlarmDevice>();
                }

                _stopping = false;
                // Created before SetAlarmDrivers, which passes it to the Halo listener it may
                // construct.
                _onHaloCallBack = new VxEventServer.AlarmListeners.HaloCallback(OnHaloCallBack);

                SetAlarmDrivers();

                // Threads created with new Thread are foreground threads, so they keep the process
                // alive until Dispose sets _stopping and their loops end.
                _refreshDataThread = new Thread(new ThreadStart(RefreshDataThread));
                _refreshDataThread.Start();

                _pollAlarmThread = new Thread(new ThreadStart(PollAlarmThread));
                _pollAlarmThread.Start();

                _handleAlarmStateChangesThread = new Thread(new ThreadStart(HandleAlarmStateChanges));
                _handleAlarmStateChangesThread.Start();
            }
            catch (Exception excpt)
            {
                Trace.WriteLine(string.Format("Error Initializing VxEventHandler {0}\n{1}", excpt.Message, excpt.StackTrace));
            }
        }

        /// <summary>
        /// Stops the threads, the Halo listener and the alarm drivers and logs out. The owner
        /// calls it; a finalizer could never run while the threads hold the handler.
        /// </summary>
        public void Dispose()
        {
            // The threads poll _stopping, which is volatile, so each loop exits within its next
            // sleep. The joins then wait for them to finish.
            _stopping = true;
            // The joins run in the order poll, refresh, handler. Each returns once that thread
            // finishes its current pass, which can include a blocking driver read or network call,
            // so Dispose can take longer than the sleep intervals.
            if (_pollAlarmThread != null)
            {
                _pollAlarmThread.Join();
            }
            _pollAlarmThread = null;
            if (_refreshDataThread != null)
            {
                _refreshDataThread.Join();
            }
            _refreshDataThread = null;
            if (_handleAlarmStateChangesThread != null)
            {
                _handleAlarmStateChangesThread.Join();
            }
            _handleAlarmStateChangesThread = null;
            // The listener is stopped only after the poll thread has exited. Messages that arrive
            // in between are still queued by the callback but are never handled.
            if (_haloListener != null)
            {
                _haloListener.StopListening();
                _haloListener = null;
            }
            // Drivers are shut down after the poll thread has exited, so no input read on that
            // thread runs against a driver that is shutting down.
            foreach (AlarmDevice alarmDevice in _alarmDevices)
            {
                if(alarmDevice.DeviceDriver != null)
                {
                    alarmDevice.DeviceDriver.Shutdown();
                }
            }
            // Taking the lock waits for any public caller still using the connection.
            // Unsubscribing has to run before the connection is disposed because it needs the live
            // connection.
            lock (_vxSystemLock)
            {
                // dispose of the VXSystem for clean up.
                if (_vxSystem != null)
                {
                    UnSubscribeToVxEvents();
                    _vxSystem.InternalEvent -= OnInternalEvent;
                    _vxSystem.Dispose();
                    _vxSystem = null;
                }
            }
        }

        /// <summary>
        /// Each device gets a fresh driver instance chosen by DeviceType. The three probe drivers
        /// created per device are used only for their supported-device lists. A failure on one
        /// device is logged and the loop moves on, leaving that device without a driver, which the
        /// poll thread then handles like a heartbeat-only device.
        /// </summary>
        private void SetAlarmDrivers()
        {
            foreach (AlarmDevice alarmDevice in _alarmDevices)
            {
                try
                {
                    VxEventServer.AlarmDrivers.MoxaDriver moxaDriver = new VxEventServer.AlarmDrivers.MoxaDriver();
                    List<string> moxaSupportedDevices = moxaDriver.GetSupportedDevices();

                    VxEventServer.AlarmDrivers.MaxibusDriver maxiDriver = new VxEventServer.AlarmDrivers.MaxibusDriver();
                    List<string> maxibusSupportedDevices = maxiDriver.GetSupportedDevices();

                    VxEventServer.AlarmDrivers.HaloDriver haloDriver = new VxEventServer.AlarmDrivers.HaloDriver();
                    List<string> haloSupportedDevices = haloDriver.GetSupportedDevices();

                    // make sure the numbers are valid
                    try
                    {
                        // The parsed counts are not kept. A non-numeric value is ignored here and
                        // does not stop the driver assignment.
                        int numInputs = Convert.ToInt32(alarmDevice.NumberInputs);
                        int numOuputs = Convert.ToInt32(alarmDevice.NumberOutputs);
                    }
                    catch
                    {
                    }
                    // Device types are compared in lower case against each driver's list. Maxibus
                    // is checked first, then Halo, then Moxa, and anything unmatched falls back to
                    // the Moxa driver.
                    if (maxibusSupportedDevices.Exists(x => x == alarmDevice.DeviceType.ToLower()))
                    {
                        VxEventServer.AlarmDrivers.MaxibusDriver driver = new VxEventServer.AlarmDrivers.MaxibusDriver();
                        alarmDevice.SetDeviceDriver(driver);
                    }
                    else if (haloSupportedDevices.Exists(x => x == alarmDevice.DeviceType.ToLower()))
                    {
                        VxEventServer.AlarmDrivers.HaloDriver driver = new VxEventServer.AlarmDrivers.HaloDriver();
                        alarmDevice.SetDeviceDriver(driver);
                        // One listener serves all Halo devices and is created only when a positive
                        // port was configured. Without it, Halo devices only ever go offline by
                        // heartbeat timeout.
                        if (_haloListener == null && _haloListenPort > 0)
                        {
                            _haloListener = new VxEventServer.AlarmListeners.HaloListener(_haloListenIp, _haloListenPort, _onHaloCallBack);
                        }
                    }
                    else if (moxaSupportedDevices.Exists(x => x == alarmDevice.DeviceType.ToLower()))
                    {
                        VxEventServer.AlarmDrivers.MoxaDriver driver = new VxEventServer.AlarmDrivers.MoxaDriver();
                        alarmDevice.SetDeviceDriver(driver);
                    }
                    else
                    {
                        Trace.WriteLine("Alarm device at " + alarmDevice.DeviceIP + " Unsupported alarm DeviceType " + alarmDevice.DeviceType);
                        Trace.WriteLine("Defaulting to Moxa/Adam DeviceType");
                        VxEventServer.AlarmDrivers.MoxaDriver driver = new VxEventServer.AlarmDrivers.MoxaDriver();
                        alarmDevice.SetDeviceDriver(driver);
                    }
                }
                catch (Exception ex)
                {
                    // A null DeviceType makes ToLower throw above, and in that case errName stays
                    // "Unknown".
                    string errName = "Unknown";
                    if(alarmDevice != null)
                    {
                        if(!string.IsNullOrEmpty(alarmDevice.DeviceType))
                        {
                            errName = alarmDevice.DeviceType;
                        }
                    }
                    Trace.WriteLine("Exception adding Alarm Device " + errName + " : " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Called by the SDK for connection and licence notifications. It either tears down under
        /// the lock or sets a flag, and leaves reconnecting to other threads.
        /// </summary>
        public void OnInternalEvent(InternalEvent internalEvent)
        {
            if (internalEvent.Type == InternalEvent.EventType.SystemLicenseExpired)
            {
                Trace.WriteLine("License Grace period has expired.  The Event Monitor Integration is no longer able to communicate with the EvroNor system.");
                // _forceReconnect is not set on licence expiry. The next cache refresh or command
                // that calls GetVxSystem attempts the login instead.
                lock (_vxSystemLock)
                {
                    // dispose of the VXSystem for probable reconnect later.
                    if (_vxSystem != null)
                    {
                        // After the licence grace period expires the connection is dropped. The
                        // next GetVxSystem call will try to log in again.
                        UnSubscribeToVxEvents();
                        _vxSystem.InternalEvent -= OnInternalEvent;
                        _vxSystem.Dispose();
                        _vxSystem = null;
                    }
                    // As in ForceReconnect, nothing cached from the dropped session is used.
                    _monitors = null;
                    _situations = null;
                    _datasources = null;
                }
            }
            else if (internalEvent.Type == InternalEvent.EventType.SystemConnectionRestored)
            {
                Trace.WriteLineIf(_debugLevel > 1, "OnInternalEvent: SystemConnectionRestored");
                // Only a flag is set here. The actual reconnect happens on the refresh thread at
                // its next periodic check, up to about 120 s later.
                _forceReconnect = true;
            }
            else
            {
                Trace.WriteLineIf(_debugLevel > 2, "VxSDK Internal Event: " + internalEvent.Type.ToString());
            }
        }

        /// <summary>
        /// Returns null when the login fails. When the caller holds no lock, as in GetStatus, the
        /// null test reads the field outside the lock.
        /// </summary>
        private VxSdkNet.VXSystem GetVxSystem()
        {
            // A missing connection triggers a full reconnect, including login, on any caller's
            // thread. Status queries can therefore block on network I/O.
            if (_vxSystem == null)
            {
                ForceReconnect();
            }
            return _vxSystem;
        }

        /// <summary>
        /// Tears down and logs in again even if a connection already exists. It does not
        /// re-register the integration or reload custom situations, which only Initialize does. The
        /// refresh thread's flag check schedules all three cache reloads afterwards. When it is
        /// reached through GetVxSystem from a cache fetch, only that cache is reloaded at once, and
        /// the others stay null until their own intervals.
        /// </summary>
        private void ForceReconnect()
        {
            lock (_vxSystemLock)
            {
                if (_vxSystem != null)
                {
                    Trace.WriteLineIf(_debugLevel > 0, "In ForceReconnect: disposing of previous system resources");
                    UnSubscribeToVxEvents();
                    _vxSystem.InternalEvent -= OnInternalEvent;
                    _vxSystem.Dispose();
                    _vxSystem = null;
                    Trace.WriteLineIf(_debugLevel > 0, "In ForceReconnect: system resources disposed");
                }
                // The cached lists are cleared so nothing from the old session is used with the
                // new connection. Callers must handle nulls until the refresh thread reloads them.
                _monitors = null;
                _situations = null;
                _datasources = null;
                // A failed login leaves _vxSystem null and _forceReconnect unchanged, so the
                // flag-driven retry repeats every 120 s.
                bool result = ConnectVxSystem(ref _vxSystem, _settings.GetUserName(), _settings.GetPassword(), _settings.VxCoreAddress, _settings.VxCorePort, true);
                if (result)
                {
                    _forceReconnect = false;
                    _vxSystem.InternalEvent += OnInternalEvent;
                    // A new connection has no subscriptions, so the handler thread is told to
                    // subscribe again after a 3 s delay.
                    _needToResubscribe = true;
                    _nextSubscriptionTime = DateTime.Now.AddSeconds(3);
                }
            }
        }

        /// <summary>
        /// Runs once from the constructor. _vxSystem is still null here, so GetVxSystem performs
        /// the first login through ForceReconnect. That login also schedules the first subscription
        /// 3 s later on the handler thread.
        /// </summary>
        private void Initialize()
        {
            lock (_vxSystemLock)
            {
                VXSystem vxSystem = GetVxSystem();
                if (vxSystem == null)
                {
                    Trace.WriteLine("Failed to connect to EvroNor system at " + _settings.VxCoreAddress);
                    return;
                }

                // The caches are filled directly here. The refresh thread's first reloads come
                // 180, 240 and 1800 s later.
                _monitors = vxSystem.Monitors;
                _datasources = vxSystem.DataSources;
                _situations = vxSystem.Situations;

                // Registration runs before LoadCustomSituations because custom situations that use
                // "USE_INTEGRATION_ID" take the id that registration stores in the settings.
                RegisterExternalDevice();
                LoadCustomSituations();
            }
        }

        // call with the VXSystem locked
        private void SubscribeToVxEvents()
        {
            // Called only from the handler thread when a resubscribe is due. It takes
            // _vxSystemLock itself, and because the lock is re-entrant this is harmless when a
            // caller already holds it.
            lock (_vxSystemLock)
            {
                if (_vxSystem == null)
                {
                    return;
                }
                // Any existing subscription is dropped first, so the core never holds two
                // callbacks for the same handler after a reconnect.
                UnSubscribeToVxEvents();
                // With _situations null, Find throws for every entry, the list comes back empty,
                // nothing is subscribed and _needToResubscribe stays set. The handler then retries
                // every 3 s until the situation cache is reloaded.
                List<Situation> situations = GetSituationListForSubscription();
                // The old subscription was already dropped above. An empty list or a result other
                // than OK therefore leaves no subscription at all until a retry succeeds.
                if (situations != null && situations.Count > 0)
                {
                    // OnVxSystemEvent is passed as the callback, and the SDK invokes it for events
                    // of the listed situation types.
                    VxSdkNet.Results.Value subscriptionResult = _vxSystem.SubscribeToEventsByType(OnVxSystemEvent, situations);
                    Trace.WriteLineIf(_debugLevel > 0, "\nSubscription result:");
                    Trace.WriteLineIf(_debugLevel > 0, "   result: " + subscriptionResult.ToString());
                    if (_debugLevel > 0)
                    {
                        foreach (Situation s in situations)
                        {
                            Trace.WriteLine("   situation: " + s.Type);
                        }
                    }
                    // Success is judged by the result's text containing "OK". Only then are the
                    // active subscriptions recorded and the resubscribe flag cleared, so a failure
                    // keeps retries going.
                    if (subscriptionResult.ToString().ToUpper().Contains("OK"))
                    {
                        lock (_subscriptionsLock)
                        {
                            _needToResubscribe = false;
                            if (_subscriptions != null)
                            {
                                // The old list is cleared before being replaced. Any reference a
                                // caller obtained earlier, such as GetStatus iterating it, sees it
                                // empty.
                                _subscriptions.Clear();
                            }
                            _subscriptions = situations;
                        }
                    }
                }
            }
        }

        // call with _vxSytem locked
        private void UnSubscribeToVxEvents()
        {
            // Takes _vxSystemLock before _subscriptionsLock, the same order SubscribeToVxEvents
            // uses.
            lock(_vxSystemLock)
            {
                if (_vxSystem == null)
                {
                    return;
                }
                lock (_subscriptionsLock)
                {
                    // UnsubscribeToEvents is only called when a subscription was recorded, so a
                    // connection that never subscribed is not asked to unsubscribe.
                    if (_subscriptions != null)
                    {
                        _vxSystem.UnsubscribeToEvents();
                        _subscriptions = null;
                    }
                }
            }
        }

        // call with vxSystem locked
        private List<Situation> GetSituationListForSubscription()
        {
            // Always returns a list, possibly empty, never null. SubscribeToVxEvents stores it as
            // _subscriptions on success. Each entry's lookup has its own try, so a failure on one
            // entry does not stop the others.
            List<Situation> situations = new List<Situation>();
            if (_subscriptionsAndActionsList != null)
            {
                foreach (vxSituation vxSit in _subscriptionsAndActionsList)
                {
                    try
                    {
                        // Only situation types that exist in the cached system list can be
                        // subscribed. Duplicate types from several configured entries are
                        // collapsed into one subscription.
                        var mySit = _situations.Find(x => x.Type == vxSit.Type);
                        if (mySit != null)
                        {
                            // Find returns the first cached object with that type, so a repeated
                            // type yields the same object and Contains recognises it.
                            if (!situations.Contains(mySit))
                            {
                                Trace.WriteLineIf(_debugLevel > 0, "Adding subscription situation: " + mySit.Type);
                                situations.Add(mySit);
                            }
                            else
                            {
                                Trace.WriteLineIf(_debugLevel > 0, "Subscription situation already exists: " + mySit.Type);
                            }
                        }
                        else
                        {
                            Trace.WriteLineIf(_debugLevel > 0, "Unable to find situation: " + vxSit.Type);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLineIf(_debugLevel > 0, "Can't find situation: " + ex.Message);
                    }
                }
            }
            return situations;
        }

        /// <summary>
        /// Runs on the SDK's callback thread. It takes no lock and only matches and enqueues, so
        /// commands never run inside the callback.
        /// </summary>
        public void OnVxSystemEvent(VxSdkNet.Event systemEvent)
        {
            Trace.WriteLineIf(_debugLevel > 1, "\nVx Event Received");
            Trace.WriteLineIf(_debugLevel > 1, "   situation : " + systemEvent.SituationType);
            Trace.WriteLineIf(_debugLevel > 1, "   sourceDevice : " + systemEvent.SourceDeviceId);
            Trace.WriteLineIf(_debugLevel > 1, "   AckState : " + systemEvent.AckState.ToString());
            Trace.WriteLineIf(_debugLevel > 1, "   Time : " + systemEvent.AckTime.ToString() + " UTC");
            if (_subscriptionsAndActionsList != null)
            {
                foreach (vxSituation vxSit in _subscriptionsAndActionsList)
                {
                    // Reset for each entry so a match on one entry is never carried into the next.
                    vxSituation matchedSit = null;
                    try
                    {
                        // Each configured entry is tested on its own, so one event can queue the
                        // commands of several entries whose filters all match.
                        if ((vxSit.Type == systemEvent.SituationType) && SituationMatch(vxSit, systemEvent))
                        {
                            matchedSit = vxSit;
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLineIf(_debugLevel > 0, "Exception in OnVxSystemEvent: " + ex.Message);
                    }
                    if (matchedSit != null)
                    {
                        _matchedVxEvents.Enqueue(matchedSit);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the listener's thread and only enqueues, so no Alarm object is touched here.
        /// </summary>
        public void OnHaloCallBack(VxEventServer.AlarmListeners.HaloMessage haloMessage)
        {
            Trace.WriteLineIf(_debugLevel > 3, "OnHaloCallBack: " + haloMessage.DeviceIdentifier + " " + haloMessage.EventDescription);
            _haloEventQueue.Enqueue(haloMessage);
        }

        /// <summary>
        /// The checks run in a fixed order: properties, acknowledgement state, source device, then
        /// time window. Each later check runs only while the result is still true.
        /// </summary>
        private bool SituationMatch(vxSituation situation, VxSdkNet.Event systemEvent)
        {
            // Starts true so a situation with no properties matches on properties alone. Each
            // configured property then resets match to false and must find its key in the event.
            bool match = true;
            if (situation.properties != null && situation.properties.Count() > 0)
            {
                foreach (SituationProperty property in situation.properties)
                {
                    // The result is reset for every configured property, and the first property
                    // the event does not hold ends the test, so every property must match.
                    match = false;
                    // If the event has no property with this key, match stays false and the entry
                    // fails.
                    foreach (KeyValuePair<string, string> p in systemEvent.Properties)
                    {
                        if (p.Key == property.Key)
                        {
                            // This is a substring test, not equality. A configured value of "1"
                            // matches event values "1", "10" or "21".
                            if (p.Value.Contains(property.Value))
                            {
                                match = true;
                                break;
                            }
                        }
                    }
                    if (!match)
                        break;
                }
            }
            if (match)
            {

                // A configured AckState is compared, ignoring case, with the name of the event's
                // AckState enum value. With none configured, only NoAckNeeded and AckNeeded events
                // pass. An event in any other acknowledgement state therefore matches only an
                // entry that names that state.
                if (!string.IsNullOrEmpty(situation.AckState))
                {
                    string evAckState = systemEvent.AckState.ToString();
                    if (situation.AckState.ToUpper() != evAckState.ToUpper())
                    {
                        match = false;
                    }
                }
                else if ((systemEvent.AckState != VxSdkNet.Event.AckStates.NoAckNeeded) && (systemEvent.AckState != VxSdkNet.Event.AckStates.AckNeeded))
                {
                    match = false;
                }
            }
            if (match)
            {
                if (!string.IsNullOrEmpty(situation.SourceDeviceId))
                {
                    // This is a substring match on the source device id. An empty configured id
                    // skips the check entirely.
                    if (!systemEvent.SourceDeviceId.Contains(situation.SourceDeviceId))
                    {
                        match = false;
                    }
                }
            }
            if (match)
            {
                // The event time is converted to local time because the filter's days and hours
                // are written in local wall-clock terms.
                if (!WithinValidTimeFilter(situation.ValidTimeFilter, systemEvent.Time.ToLocalTime()))
                {
                    match = false;
                }
            }
            return match;
        }

        /// <summary>
        /// A null filter accepts every time. For incoming Vx events the time passed in is the event
        /// time converted to local, and for alarm transitions it is DateTime.Now, so both are
        /// compared in local time. The day-of-week, day-of-month, start and end checks must all
        /// pass, and each runs only while the earlier ones passed.
        /// </summary>
        private bool WithinValidTimeFilter(ValidTimeFilter timeFilter, DateTime localEventTime)
        {
            bool valid = true;
            if (timeFilter != null)
            {
                // check day of week
                if (!string.IsNullOrEmpty(timeFilter.DaysOfWeek))
                {
                    // The day-of-week check is a case-insensitive substring test on the English
                    // enum name. "Mon,Tue" accepts Monday and Tuesday, but abbreviations like
                    // "Thu" also match because "thursday" contains... only if the filter contains
                    // the full name, so "Thu" alone does not match "thursday".
                    string dayOfWeek = localEventTime.DayOfWeek.ToString().ToLower();
                    if (!timeFilter.DaysOfWeek.ToLower().Contains(dayOfWeek))
                    {
                        valid = false;
                    }
                }
                // check days of month
                if (valid)
                {
                    if (!string.IsNullOrEmpty(timeFilter.DaysOfMonth))
                    {
                        // Days must be listed without spaces. In "1, 15", the entry " 15" never
                        // equals "15", so the 15th is rejected.
                        string[] daysArray = timeFilter.DaysOfMonth.Split(',');
                        // Day is formatted without padding, so a configured "5" matches the fifth
                        // but "05" never matches.
                        string day = localEventTime.Day.ToString();
                        if (!daysArray.Contains(day))
                        {
                            valid = false;
                        }
                    }
                }
                // check hour:minute range
                if (valid)
                {
                    if (!string.IsNullOrEmpty(timeFilter.StartTime))
                    {
                        // A StartTime without a colon, such as "8", gives a one-element array, and
                        // only the hour is checked.
                        string[] timeArray = timeFilter.StartTime.Split(':');
                        int hour = -1;
                        // The hour is checked on its own first. With StartTime "08:30", 07:59
                        // fails on the hour, 08:10 fails on the minute below, and 09:05 passes
                        // because the minute check only applies within the same hour.
                        if (int.TryParse(timeArray[0], out hour))
                        {
                            if (localEventTime.Hour < hour)
                            {
                                valid = false;
                            }
                        }
                        if (timeArray.Length > 1)
                        {
                            int minute = -1;
                            if (int.TryParse(timeArray[1], out minute))
                            {
                                if (localEventTime.Minute < minute)
                                {
                                    // If the hour failed to parse, hour stays 0 and only events in
                                    // hour 0 are compared on minutes.
                                    if (hour == localEventTime.Hour)
                                    {
                                        valid = false;
                                    }
                                }
                            }
                        }
                    }

                }
                if (valid)
                {
                    if (!string.IsNullOrEmpty(timeFilter.EndTime))
                    {
                        // EndTime is parsed the same way as StartTime. If the hour does not parse,
                        // it becomes 0 and the hour test below is skipped.
                        string[] timeArray = timeFilter.EndTime.Split(':');
                        int hour = -1;
                        if (int.TryParse(timeArray[0], out hour))
                        {
                            // With EndTime "17:15", 18:00 fails on the hour, 17:20 fails on the
                            // minute, and 17:10 passes. Start and end are compared independently,
                            // so a range that crosses midnight, such as 22:00 to 06:00, never
                            // matches.
                            if (localEventTime.Hour > hour)
                            {
                                valid = false;
                            }
                        }
                        if (timeArray.Length > 1)
                        {
                            int minute = -1;
                            if (int.TryParse(timeArray[1], out minute))
                            {
                                if (localEventTime.Minute > minute)
                                {
                                    if (localEventTime.Hour == hour)
                                    {
                                        valid = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The rejection is logged only above level 1. The caller gets false either way.
            if ((valid == false) && (_debugLevel > 1))
            {
                Trace.WriteLineIf(_debugLevel > 1, DateTime.Now.ToString() + " Event ignored: outside of Valid Time Range");
            }
            return valid;
        }

        /// <summary>
        /// Builds one line per device from the offline alarm's state, read without a lock: 0 is
        /// ONLINE and any other value OFFLINE. Devices without an offline alarm are reported as not
        /// monitored.
        /// </summary>
        public string GetAlarmDeviceOffLineStatus()
        {
            string status = string.Empty;
            foreach (AlarmDevice alarmDevice in _alarmDevices)
            {
                string state = "NOT MONITORING ON/OFF LINE";
                if (alarmDevice.OffLineAlarm != null)
                {
                    if (alarmDevice.OffLineAlarm.CurrentState == 0)
                    {
                        state = "ONLINE";
                    }
                    else
                    {
                        state = "OFFLINE";
                    }
                }
                status = status + "\nAlarm device at " + alarmDevice.DeviceIP + " " + state;
            }
            return status;
        }

        /// <summary>
        /// Reads each device's outputs through its driver on the caller's thread, numbers relays
        /// from 1 and prints any non-zero state as 1. A driver that returns null adds only the
        /// header line for that device.
        /// </summary>
        public string GetAlarmDeviceOutputData()
        {
            string data = string.Empty;
            foreach (AlarmDevice alarmDevice in _alarmDevices)
            {
                data = data + "\nAlarm device at " + alarmDevice.DeviceIP + " outputs: ";
                string outputData = string.Empty;
                if (alarmDevice.DeviceDriver != null)
                {
                    List<int> outputStates = alarmDevice.DeviceDriver.GetOutputStates();
                    if (outputStates != null)
                    {
                        int relay = 0;
                        foreach (int i in outputStates)
                        {
                            outputData = outputData + "\n   Relay " + (++relay).ToString() + ":   ";
                            if (i == 0)
                            {
                                outputData = outputData + "0";
                            }
                            else
                            {
                                outputData = outputData + "1";
                            }
                        }
                    }
                }
                else
                {
                    outputData = outputData + " Unable to communicate with Alarm Device";
                }
                data = data + outputData;
            }
            return data;
        }

        /// <summary>
        /// Lists the last known state of each named alarm as tracked by the poll thread, without
        /// reading the devices. Alarms with an empty name are left out.
        /// </summary>
        public string GetAlarmDeviceInputData()
        {
            string data = string.Empty;
            foreach (AlarmDevice alarmDevice in _alarmDevices)
            {
                data = data + "\nAlarm device at " + alarmDevice.DeviceIP + " configured inputs: ";
                foreach (Alarm alarm in alarmDevice.alarms)
                {
                    if (!string.IsNullOrEmpty(alarm.Name))
                    {
                        data = data + "\n   " + alarm.Name + " State: " + alarm.CurrentState.ToString();
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Finds or creates the integration device that represents this service and stores its id
        /// in _settings.IntegrationId, which CreateEvent and the custom-situation setup use. If
        /// neither the lookup nor the registration yields a device, IntegrationId keeps whatever
        /// value the settings already held.
        /// </summary>
        private void RegisterExternalDevice()
        {
            string deviceName = "VX Event Monitor Service";
            string localIp = GetLocalIPv4();
            lock (_vxSystemLock)
            {
                VXSystem vxSystem = GetVxSystem();
                if (vxSystem != null)
                {
                    VxSdkNet.Device integrationDevice = null;
                    System.Collections.Generic.List<VxSdkNet.Device> vxDevices = null;
                    try
                    {
                        vxDevices = vxSystem.Devices;
                        if (vxDevices != null)
                        {
                            // An existing registration is matched on this host's IP, type, fixed
                            // name and configured port. Failing that, an entry with port 0 is
                            // adopted and given the configured port.
                            integrationDevice = vxDevices.Find(x => x.Ip == localIp && x.Type == VxSdkNet.Device.Types.Integration && x.Name == deviceName && x.Port == _settings.IntegrationPort);
                            if (integrationDevice == null)
                            {
                                integrationDevice = vxDevices.Find(x => x.Ip == localIp && x.Type == VxSdkNet.Device.Types.Integration && x.Name == deviceName && x.Port == 0);
                                if (integrationDevice != null)
                                {
                                    Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Integration device found, Changing integration port to: " + _settings.IntegrationPort.ToString());
                                    integrationDevice.Port = _settings.IntegrationPort;
                                }
                            }
                        }
                    }
                    catch { }

                    if (integrationDevice == null)
                    {
                        // Registration happens only when no matching device exists. The id is
                        // re-read from the device list afterwards because AddDevice returns only a
                        // result code.
                        VxSdkNet.Results.Value result = AddExternalDevice(deviceName, localIp);
                        if (result == VxSdkNet.Results.Value.OK)
                        {
                            try
                            {
                                vxDevices = vxSystem.Devices;
                                if (vxDevices != null)
                                {
                                    integrationDevice = vxDevices.Find(x => x.Ip == localIp && x.Type == VxSdkNet.Device.Types.Integration && x.Name == deviceName && x.Port == _settings.IntegrationPort);
                                }
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Exception in GetDevices: " + ex.Message);
                            }
                            if (integrationDevice != null)
                            {
                                // IntegrationId becomes the generator and default source id of
                                // every injected event and replaces "USE_INTEGRATION_ID" in custom
                                // situations.
                                _settings.IntegrationId = integrationDevice.Id;
                                Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Integration registered with Vx: " + integrationDevice.Name + " : " + integrationDevice.Id);
                            }
                            else
                            {
                                Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " ERROR: unable to retrieve integrationId from core after registration.");
                            }
                        }
                        else
                        {
                            Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Failed to register Integration with Vx, return from AddDevice: " + result.ToString());
                        }
                    }
                    else
                    {
                        // The id from an existing registration replaces any id already held in the
                        // settings.
                        _settings.IntegrationId = integrationDevice.Id;
                        string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                        // The stored version is updated to the running assembly version whenever
                        // they differ.
                        if (integrationDevice.Version != version)
                        {
                            integrationDevice.Version = version;
                        }
                        Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Integration already registered with Vx: " + integrationDevice.Name + " : " + integrationDevice.Id);
                    }
                }
            }
        }

        // call with _vxSystem locked
        private VxSdkNet.Results.Value AddExternalDevice(string deviceName, string localIp)
        {
            // Returns UnknownError without calling the SDK when no connection can be obtained. The
            // device is described with the fixed name and model, the running assembly version, the
            // configured integration port and this host's IP, and auto-commissioning is requested.
            VxSdkNet.Results.Value result = VxSdkNet.Results.Value.UnknownError;
            VxSdkNet.NewDevice newDevice = new VxSdkNet.NewDevice();
            newDevice.Name = deviceName;
            newDevice.Model = "VX-SKU-EMS";
            newDevice.Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            newDevice.Port = _settings.IntegrationPort;
            newDevice.Ip = localIp;
            newDevice.ShouldAutoCommission = true;
            newDevice.Type = VxSdkNet.Device.Types.Integration;
            lock (_vxSystemLock)
            {
                VxSdkNet.VXSystem vxSystem = GetVxSystem();
                if (vxSystem != null)
                {
                    result = vxSystem.AddDevice(newDevice);
                }
            }
            return result;
        }

        /// <summary>
        /// Interfaces are visited in the order GetAllNetworkInterfaces returns them. On a host with
        /// several gateway-connected interfaces, the chosen address therefore depends on that
        /// order.
        /// </summary>
        private string GetLocalIPv4()
        {
            string output = "";
            foreach (System.Net.NetworkInformation.NetworkInterface item in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                .Where(i => i.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up))
            {
                // Only interfaces that are up and have a gateway are considered, and the first
                // IPv4 address wins. With none found, the result is empty and registration looks
                // for an empty IP.
                if (item.GetIPProperties().GatewayAddresses.FirstOrDefault() != null)
                {
                    foreach (System.Net.NetworkInformation.UnicastIPAddressInformation ip in item.GetIPProperties().UnicastAddresses)
                    {
                        if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            output = ip.Address.ToString();
                            break;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(output)) { break; }
            }
            return output;
        }

        /// <summary>
        /// Runs once, from Initialize. A custom situation whose type is missing from the cache is
        /// added. Otherwise nine attributes are compared and any difference is written to the
        /// cached Situation object, while a differing source device deletes and re-adds the
        /// situation.
        /// </summary>
        private void LoadCustomSituations()
        {
            if(_customSituations == null)
            {
                return;
            }
            lock (_vxSystemLock)
            {
                VXSystem vxSystem = GetVxSystem();
                if (vxSystem == null)
                {
                    return;
                }
                bool refresh = false;
                foreach (CustomSituation custSit in _customSituations)
                {
                    Situation situation = null;
                    try
                    {
                        // With _situations null, Find throws, situation stays null, and every
                        // custom situation is sent to AddSituation.
                        situation = _situations.Find(x => x.Type == custSit.SituationType);
                    }
                    catch { }
                    if (situation == null)
                    {
                        // A failed add is not logged here and leaves refresh unchanged.
                        if (AddSituation(custSit))
                        {
                            Trace.WriteLineIf(_debugLevel > 0, "Added custom situation: " + custSit.SituationType);
                            refresh = true;
                        }
                    }
                    else
                    {
                        bool modified = false;
                        // need to check for customized situation attributes
                        if (custSit.AckNeeded != situation.IsAckNeeded)
                        {
                            situation.IsAckNeeded = custSit.AckNeeded;
                            modified = true;
                        }
                        if (custSit.AutoAcknowledge != situation.AutoAcknowledge)
                        {
                            situation.AutoAcknowledge = custSit.AutoAcknowledge;
                            modified = true;
                        }
                        if (custSit.Audible != situation.ShouldAudiblyNotify)
                        {
                            situation.ShouldAudiblyNotify = custSit.Audible;
                            modified = true;
                        }
                        if (custSit.DisplayBanner != situation.ShouldPopupBanner)
                        {
                            situation.ShouldPopupBanner = custSit.DisplayBanner;
                            modified = true;
                        }
                        if (custSit.ExpandBanner != situation.ShouldExpandBanner)
                        {
                            situation.ShouldExpandBanner = custSit.ExpandBanner;
                            modified = true;
                        }
                        if (custSit.Log != situation.ShouldLog)
                        {
                            situation.ShouldLog = custSit.Log;
                            modified = true;
                        }
                        if (custSit.Name != situation.Name)
                        {
                            situation.Name = custSit.Name;
                            modified = true;
                        }
                        if (custSit.Notify != situation.ShouldNotify)
                        {
                            situation.ShouldNotify = custSit.Notify;
                            modified = true;
                        }
                        if (custSit.Severity != situation.Severity)
                        {
                            situation.Severity = custSit.Severity;
                            modified = true;
                        }
                        if (!string.IsNullOrEmpty(custSit.SourceDeviceId))
                        {
                            // The placeholder is replaced in the configuration object itself, so
                            // later comparisons on refresh use the real id.
                            if (custSit.SourceDeviceId == "USE_INTEGRATION_ID")
                            {
                                custSit.SourceDeviceId = _settings.IntegrationId;
                            }
                            // The source device cannot be edited on an existing situation. A
                            // mismatch deletes and re-adds it, which depends on IntegrationId
                            // already being set by registration.
                            if (custSit.SourceDeviceId != situation.SourceDeviceId)
                            {
                                // this is a field you can't change so need to delete and re-add the situation
                                vxSystem.DeleteSituation(situation);
                                AddSituation(custSit);
                                refresh = true;
                            }
                        }
                        if (!string.IsNullOrEmpty(custSit.SnoozeIntervals))
                        {
                            if (!custSit.CompareSnoozeIntervals(situation.SnoozeIntervals))
                            {
                                situation.SnoozeIntervals = custSit.GetSnoozeIntervals();
                                modified = true;
                            }
                        }
                        if (modified)
                        {
                            Trace.WriteLineIf(_debugLevel > 0, "Modified custom situation: " + situation.Type);
                            refresh = true;
                        }
                    }
                }
                // After any add or change the situation list is re-read so later lookups by type
                // see the server's current objects.
                if (refresh)
                {
                    if (_situations != null)
                    {
                        _situations = null;
                        // GC.Collect forces a full collection each time the list is replaced.
                        GC.Collect();
                    }
                    // Reads _vxSystem directly. Under the lock it is the same object as the local
                    // vxSystem.
                    _situations = _vxSystem.Situations;
                }
            }
        }

        /// <summary>
        /// Builds a NewSituation from the configured values and returns true only when the core
        /// answers OK. Unlike LoadCustomSituations, it resolves the placeholder source id into the
        /// new situation without changing custSit.
        /// </summary>
        private bool AddSituation(CustomSituation custSit)
        {
            bool result = false;
            lock (_vxSystemLock)
            {
                VXSystem vxSystem = GetVxSystem();
                if (vxSystem == null)
                {
                    return false;
                }
                VxSdkNet.NewSituation situation = new VxSdkNet.NewSituation();
                situation.IsAckNeeded = custSit.AckNeeded;
                situation.ShouldAudiblyNotify = custSit.Audible;
                situation.AutoAcknowledge = custSit.AutoAcknowledge;
                situation.ShouldPopupBanner = custSit.DisplayBanner;
                situation.ShouldExpandBanner = custSit.ExpandBanner;
                situation.ShouldLog = custSit.Log;
                situation.Name = custSit.Name;
                situation.ShouldNotify = custSit.Notify;
                situation.Severity = custSit.Severity;
                if (!string.IsNullOrEmpty(custSit.SourceDeviceId))
                {
                    if (custSit.SourceDeviceId == "USE_INTEGRATION_ID")
                    {
                        situation.SourceDeviceId = _settings.IntegrationId;
                    }
                    else
                    {
                        situation.SourceDeviceId = custSit.SourceDeviceId;
                    }
                }
                if (!string.IsNullOrEmpty(custSit.SnoozeIntervals))
                {
                    situation.SnoozeIntervals = custSit.GetSnoozeIntervals();
                }
                situation.Type = custSit.SituationType;
                if (vxSystem.AddSituation(situation) == VxSdkNet.Results.Value.OK)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Each cache is fetched in one locked section and swapped in a second, so another thread
        /// may run between them. A null or failed fetch keeps the old cache and still schedules the
        /// next attempt a full interval later.
        /// </summary>
        private void RefreshDataThread()
        {
            int refreshSleepInt = 100;
            int refreshMonitorInterval = 180;
            int refreshDataSourceInterval = 240;
            int refreshSitInterval = 1800;
            int updateCheckSeconds = 120;   // this is for major yet transient failures that we want to heal.
            TimeSpan mSpan = new TimeSpan(0, 0, refreshMonitorInterval);
            TimeSpan dSpan = new TimeSpan(0, 0, refreshDataSourceInterval);
            TimeSpan sSpan = new TimeSpan(0, 0, refreshSitInterval);
            TimeSpan updateCheckSpan = new TimeSpan(0, 0, updateCheckSeconds);
            DateTime nextMonitorRefresh = DateTime.Now + mSpan;
            DateTime nextDataSourceRefresh = DateTime.Now + dSpan;
            DateTime nextSitRefresh = DateTime.Now + sSpan;
            DateTime nextSystemUpdateCheck = DateTime.Now + updateCheckSpan;
            while (!_stopping)
            {
                // The 100 ms sleep bounds how quickly _stopping is noticed. Intervals are in
                // seconds: monitors 180, data sources 240, situations 1800.
                Thread.Sleep(refreshSleepInt);
                DateTime now = DateTime.Now;
                if (now > nextMonitorRefresh)
                {
                    Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Refreshing Monitor Data");
                    List<VxSdkNet.Monitor> monitors = null;
                    try
                    {
                        lock (_vxSystemLock)
                        {
                            VXSystem vxSystem = GetVxSystem();
                            if (vxSystem != null)
                            {
                                monitors = vxSystem.Monitors;
                            }
                        }
                    }
                    catch
                    {
                    }
                    if (monitors != null)
                    {
                        Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Update Monitors " + monitors.Count.ToString());
                        lock (_vxSystemLock)
                        {
                            if (_monitors != null)
                            {
                                _monitors = null;
                                GC.Collect();
                            }
                            _monitors = monitors;
                        }
                    }
                    // The next time is measured from the end of the fetch, so the intervals drift
                    // later by the fetch duration.
                    nextMonitorRefresh = DateTime.Now + mSpan;
                }
                if (now > nextDataSourceRefresh)
                {
                    Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Refreshing DataSources");
                    List<VxSdkNet.DataSource> dataSources = null;
                    try
                    {
                        lock (_vxSystemLock)
                        {
                            VXSystem vxSystem = GetVxSystem();
                            // This lock is re-entrant on the same thread, so the nested lock on
                            // the same object does not deadlock.
                            lock (_vxSystemLock)
                            {
                                // vxSystem can be null here. The resulting exception is swallowed,
                                // and the cache keeps its old value until the next interval.
                                dataSources = vxSystem.DataSources;
                            }
                        }
                    }
                    catch
                    {
                    }
                    if (dataSources != null)
                    {
                        Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Update DataSources " + dataSources.Count.ToString());
                        lock (_vxSystemLock)
                        {
                            if (_datasources != null)
                            {
                                _datasources = null;
                                GC.Collect();
                            }
                            _datasources = dataSources;
                        }
                    }
                    nextDataSourceRefresh = DateTime.Now + dSpan;
                }
                if (now > nextSitRefresh)
                {
                    Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Refreshing Situation Data");
                    List<Situation> situations = null;
                    try
                    {
                        lock (_vxSystemLock)
                        {
                            VXSystem vxSystem = GetVxSystem();
                            if (vxSystem != null)
                            {
                                situations = vxSystem.Situations;
                            }
                        }
                    }
                    catch
                    {
                    }
                    if (situations != null)
                    {
                        Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Update Situations " + situations.Count.ToString());
                        lock (_vxSystemLock)
                        {
                            if (_situations != null)
                            {
                                _situations = null;
                                GC.Collect();
                            }
                            _situations = situations;
                        }
                    }
                    nextSitRefresh = DateTime.Now + sSpan;
                }
                // The reconnect check runs every 120 s, and on reconnect all three caches are
                // scheduled to refresh on the next 100 ms tick.
                if (now > nextSystemUpdateCheck)    // this for transient failures
                {
                    lock (_vxSystemLock)
                    {
                        // The flag is set only by the connection-restored event. ForceReconnect
                        // tears down any existing connection before logging in again.
                        if (_forceReconnect)
                        {
                            Trace.WriteLineIf(_debugLevel > 0, "SystemUpdateCheck: Forcing reconnect to EvroNor");
                            ForceReconnect();
                            // The three refreshes are scheduled whether or not the login
                            // succeeded. After a failure, each fetch calls GetVxSystem and so
                            // tries to log in again on the next tick.
                            nextMonitorRefresh = DateTime.Now;
                            nextDataSourceRefresh = DateTime.Now;
                            nextSitRefresh = DateTime.Now;
                        }
                    }
                    nextSystemUpdateCheck = DateTime.Now + updateCheckSpan;
                }
            }
        }

        /// <summary>
        /// Every 300 ms it walks the devices in configuration order. Devices with a polled driver
        /// are read synchronously, so one slow read delays the rest of the cycle. Devices with a
        /// non-polled driver or no driver are only checked for heartbeat timeout.
        /// </summary>
        private void PollAlarmThread()
        {
            while (!_stopping)
            {
                Thread.Sleep(300);
                foreach (AlarmDevice alarmDevice in _alarmDevices)
                {
                    if (_stopping)
                    {
                        break;
                    }
                    VxEventServer.Interfaces.IAlarmDeviceDriver driver = alarmDevice.DeviceDriver;
                    if (driver != null && driver.Polled)
                    {
                        List<int> alarmStates = driver.GetInputStates();
                        if (alarmStates != null)
                        {
                            Trace.WriteIf(_debugLevel > 3, driver.IpAddress + " Alarms: ");
                            // Input i maps to alarms[i], so the driver's input order must match
                            // the configured alarm order.
                            for (int i = 0; i < alarmStates.Count; i++)
                            {
                                if (i < alarmDevice.alarms.Count())
                                {
                                    Alarm alarm = alarmDevice.alarms[i];
                                    int value = alarmStates[i];
                                    Trace.WriteIf(_debugLevel > 3, value);
                                    // Only transitions are queued, so a steady input produces no
                                    // repeated events. Inputs beyond the configured alarms are
                                    // read but ignored and traced as "X".
                                    if (value != alarm.CurrentState)
                                    {
                                        alarm.SetAlarmState(value);
                                        vxSituation currentSitState = alarm.GetCurrentSituation();
                                        // The alarm state is updated even when the time filter
                                        // rejects the change. An alarm that changed outside the
                                        // window stays silently in its new state and is not
                                        // reported later.
                                        if (WithinValidTimeFilter(currentSitState?.ValidTimeFilter, DateTime.Now))
                                        {
                                            _alarmStateChanges.Enqueue(alarm);
                                        }
                                    }
                                }
                                else
                                {
                                    Trace.WriteIf(_debugLevel > 3, "X");
                                }
                            }
                            Trace.WriteLineIf(_debugLevel > 3, "");
                            // verify our offline state
                            if (alarmDevice.OffLineAlarm != null)
                            {
                                // A successful read means the device answered, so a device marked
                                // offline is set back online and reported once.
                                if (alarmDevice.OffLineAlarm.CurrentState != 0)
                                {
                                    Trace.WriteLineIf(_debugLevel > 2, "Setting device online - Alarm States read from " + driver.Type + " at " + driver.IpAddress);
                                    alarmDevice.OffLineAlarm.SetAlarmState(0);
                                    vxSituation currentSitState = alarmDevice.OffLineAlarm.GetCurrentSituation();
                                    if (WithinValidTimeFilter(currentSitState?.ValidTimeFilter, DateTime.Now))
                                    {
                                        _alarmStateChanges.Enqueue(alarmDevice.OffLineAlarm);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A null read is treated as the device being unreachable, and offline
                            // is raised only on the first failure. It is not raised on every poll.
                            if (alarmDevice.OffLineAlarm != null)
                            {
                                if (alarmDevice.OffLineAlarm.CurrentState != 1)
                                {
                                    Trace.WriteLineIf(_debugLevel > 2, "Setting device offline - Unable to read Alarm States from " + driver.Type + " at " + driver.IpAddress);
                                    // State 1 marks the device offline and 0 online. The handler
                                    // thread treats 1 as a trigger, so going offline injects the
                                    // offline alarm's event and coming back sends a clear.
                                    alarmDevice.OffLineAlarm.SetAlarmState(1);
                                    vxSituation currentSitState = alarmDevice.OffLineAlarm.GetCurrentSituation();
                                    if (WithinValidTimeFilter(currentSitState?.ValidTimeFilter, DateTime.Now))
                                    {
                                        _alarmStateChanges.Enqueue(alarmDevice.OffLineAlarm);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // check the heartbeat for offline
                        if (alarmDevice.OffLineAlarm != null)
                        {
                            if (alarmDevice.OffLineAlarm.CurrentState != 1)
                            {
                                // Checked only while the device is not already offline, so a
                                // timeout raises the offline alarm once. HandleHaloMessage sets it
                                // back online on the next message.
                                if (alarmDevice.IsHeartBeatTimedOut())
                                {
                                    alarmDevice.OffLineAlarm.SetAlarmState(1);
                                    vxSituation currentSitState = alarmDevice.OffLineAlarm.GetCurrentSituation();
                                    if (WithinValidTimeFilter(currentSitState?.ValidTimeFilter, DateTime.Now))
                                    {
                                        _alarmStateChanges.Enqueue(alarmDevice.OffLineAlarm);
                                    }
                                }
                            }
                        }
                    }
                }
                // Halo messages arrive on the listener's thread through a ConcurrentQueue and are
                // handled here on the poll thread. Alarm state is therefore only changed from this
                // thread.
                VxEventServer.AlarmListeners.HaloMessage haloMessage;
                // A message waits at most one sleep plus one device pass before it is handled.
                while(_haloEventQueue.TryDequeue(out haloMessage))
                {
                    HandleHaloMessage(haloMessage);
                }
            }
        }

        /// <summary>
        /// The device is found by exact equality between the message's DeviceIdentifier and a
        /// configured DeviceIP, and an unknown device is only logged.
        /// </summary>
        private void HandleHaloMessage(VxEventServer.AlarmListeners.HaloMessage haloMessage)
        {
            try
            {
                AlarmDevice alarmDevice = _alarmDevices.Find(x => haloMessage.DeviceIdentifier == x.DeviceIP);
                if (alarmDevice != null)
                {
                    if (!haloMessage.Alive)
                    {
                        // this is an event message
                        Alarm alarm = alarmDevice.alarms.First(x => haloMessage.EventDescription == x.Name);
                        if (haloMessage.Alarmed)
                        {
                            // The edge is only honoured from the opposite state. A repeated
                            // "alarmed" message while already at 1 does not re-fire or update
                            // Threshold and Value.
                            if (alarm.CurrentState == 0)
                            {
                                alarm.SetAlarmState(1);
                                alarm.Threshold = haloMessage.Threshold;
                                alarm.Value = haloMessage.Value;
                                vxSituation currentSitState = alarm.GetCurrentSituation();
                                if (WithinValidTimeFilter(currentSitState?.ValidTimeFilter, DateTime.Now))
                                {
                                    _alarmStateChanges.Enqueue(alarm);
                                }
                            }
                        }
                        else
                        {
                            if (alarm.CurrentState == 1)
                            {
                                alarm.SetAlarmState(0);
                                alarm.Threshold = haloMessage.Threshold;
                                alarm.Value = haloMessage.Value;
                                vxSituation currentSitState = alarm.GetCurrentSituation();
                                if (WithinValidTimeFilter(currentSitState?.ValidTimeFilter, DateTime.Now))
                                {
                                    _alarmStateChanges.Enqueue(alarm);
                                }
                            }
                        }
                    }
                    // else its a heartbeat message so set any offline 

                    alarmDevice.StrobeHeartBeat();

                    // verify our offline state
                    if (alarmDevice.OffLineAlarm != null)
                    {
                        if (alarmDevice.OffLineAlarm.CurrentState != 0)
                        {
                            Trace.WriteLineIf(_debugLevel > 2, "Setting Halo device online at " + alarmDevice.DeviceIP);
                            alarmDevice.OffLineAlarm.SetAlarmState(0);
                            vxSituation currentSitState = alarmDevice.OffLineAlarm.GetCurrentSituation();
                            if (WithinValidTimeFilter(currentSitState?.ValidTimeFilter, DateTime.Now))
                            {
                                _alarmStateChanges.Enqueue(alarmDevice.OffLineAlarm);
                            }
                        }
                    }
                }
                else
                {
                    Trace.WriteLineIf(_debugLevel > 2, "HandleHaloMessage: " + haloMessage.DeviceIdentifier + " Device Not Found");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(_debugLevel > 2, "Exception in HandleHaloMessage: " + ex.Message);
            }
        }

        /// <summary>
        /// Each 10 ms pass does three things in order: it forwards and acts on every queued alarm
        /// transition, retries the Vx subscription when due, and then runs commands for every
        /// queued Vx event match. All commands therefore run on this one thread, one after another.
        /// </summary>
        private void HandleAlarmStateChanges()
        {
            while (!_stopping)
            {
                Thread.Sleep(10);
                // _alarmStateChanges is a ConcurrentQueue, filled by the poll thread and drained
                // here.
                Alarm alarm;
                while (_alarmStateChanges.TryDequeue(out alarm))
                {
                    // State 1 injects the alarm's current situation as a trigger and any other
                    // value as a clear. In both cases the situation comes from GetCurrentSituation
                    // after the state was set.
                    if (alarm.CurrentState == 1)
                    {
                        TriggerAlarmToVx(alarm);
                    }
                    else
                    {
                        ClearAlarmToVx(alarm);
                    }
                    // Commands run after the event is forwarded, so a relay or layout change
                    // follows the event injection for the same transition.
                    ProcessAlarmCommands(alarm);
                }
                // everything above is the highest priority action to account for sub-second alarm actions
                // vx subscriptions can take seconds to register with core at startup so put it back on the queue to lock in quickly
                if (_needToResubscribe && DateTime.Now > _nextSubscriptionTime)
                {
                    // Called without holding a lock. SubscribeToVxEvents takes _vxSystemLock
                    // itself and may wait behind a reconnect or a cache fetch.
                    SubscribeToVxEvents();
                    if (_needToResubscribe)
                    {
                        // If the subscribe did not report OK, the next try is pushed 3 s out so
                        // attempts do not repeat every 10 ms loop.
                        _nextSubscriptionTime = DateTime.Now.AddSeconds(3); // leap frog over any changes to check in later
                    }
                }
                // _matchedVxEvents is a ConcurrentQueue, filled from the SDK callback thread and
                // drained here. Matched commands therefore run on this thread, not on the SDK
                // callback.
                vxSituation matchedSitAction;
                while (_matchedVxEvents.TryDequeue(out matchedSitAction))
                {
                    ProcessMatchedVxEvents(matchedSitAction);
                }
            }
        }

        /// <summary>
        /// The connection line reflects the result after any reconnect attempt GetVxSystem made.
        /// Subscriptions are listed under _subscriptionsLock, and a null or empty list adds
        /// nothing.
        /// </summary>
        public string GetStatus()
        {
            string status = "VxEventHandler status: \n";
            if(!_stopping)
            {
                status = status + "   Listening for Events\n";
            }
            if (GetVxSystem() != null)
            {
                status = status + "   Connected to EvroNor";
            }
            else
            {
                status = status + "   NOT connected to EvroNor";
            }
            lock (_subscriptionsLock)
            {
                if (_subscriptions != null)
                {
                    if (_subscriptions.Count > 0)
                    {
                        status = status + "\nSubscriptions:";
                        foreach (Situation s in _subscriptions)
                        {
                            status = status + "\n   " + s.Type;
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Every trace call reads _debugLevel when it runs, so the new level applies on all threads
        /// from their next message.
        /// </summary>
        public void SetDebug(int level)
        {
            _debugLevel = level;
        }

        /// <summary>
        /// An empty name lists every cached camera with its number, name and id. Otherwise the
        /// first camera whose name contains the text, compared case-sensitively, is reported. A
        /// null cache throws in either branch and is reported as not found.
        /// </summary>
        public string GetDataSourceInfo(string partialCameraName)
        {
            string data = string.Empty;
            try
            {
                lock (_vxSystemLock)
                {
                    if (string.IsNullOrEmpty(partialCameraName))
                    {
                        foreach (DataSource dataSource in _datasources)
                        {
                            data = data + "Camera " + dataSource.Number + " : " + dataSource.Name + "\r\n";
                            data = data + "Id   : " + dataSource.Id + "\r\n";
                        }
                    }
                    else
                    {
                        // Find returns null when no name contains the text. The dereference then
                        // throws, and the catch reports the camera as not found.
                        DataSource dataSource = _datasources.Find(x => x.Name.Contains(partialCameraName));
                        data = data + "Camera " + dataSource.Number + " : " + dataSource.Name + "\r\n";
                        data = data + "Id   : " + dataSource.Id + "\r\n";
                    }
                }
            }
            catch
            {
                data = "Camera " + partialCameraName + "  Not Found";
            }
            return data;
        }

        /// <summary>
        /// Works like GetDataSourceInfo over the monitor cache. An empty name lists all monitors,
        /// otherwise the first name containing the text is shown, and a missing monitor or a null
        /// cache ends in the not-found message.
        /// </summary>
        public string GetMonitorInfo(string partialMonitorName)
        {
            string data = string.Empty;
            try
            {
                lock (_vxSystemLock)
                {
                    if (string.IsNullOrEmpty(partialMonitorName))
                    {
                        foreach (VxSdkNet.Monitor monitor in _monitors)
                        {
                            data = data + "Monitor " + monitor.Number + " : " + monitor.Name + "\r\n";
                            data = data + "Id   : " + monitor.Id + "\r\n";
                        }
                    }
                    else
                    {
                        VxSdkNet.Monitor monitor = _monitors.Find(x => x.Name.Contains(partialMonitorName));
                        data = data + "Monitor " + monitor.Number + " : " + monitor.Name + "\r\n";
                        data = data + "Id   : " + monitor.Id + "\r\n";
                    }
                }
            }
            catch
            {
                data = "Monitor " + partialMonitorName + "  Not Found";
            }
            return data;
        }

        /// <summary>
        /// Returns null, not an empty array, while the situation cache is null, such as just after
        /// a reconnect.
        /// </summary>
        public string[] GetSituationTypes()
        {
            string[] types = null;
            lock (_vxSystemLock)
            {
                if(_situations != null)
                {
                    types = new string[_situations.Count];
                    int i = 0;
                    foreach(Situation s in _situations)
                    {
                        types[i] = s.Type;
                        i++;
                    }
                }
            }
            return types;
        }

        /// <summary>
        /// ONOFF is passed to the driver unchanged. A device without a driver throws on the call
        /// below and returns false, and a Find that matches nothing or a driver call returning
        /// false returns false without a log line.
        /// </summary>
        public bool SetRelayState(int relay, int ONOFF, string ipAddress = "")
        {
            try
            {
                AlarmDevice alarmDevice = null;
                if (!string.IsNullOrEmpty(ipAddress))
                {
                    // Matching uses Contains, not equality. A short address can match the first
                    // device whose IP merely contains it.
                    alarmDevice = _alarmDevices.Find(x => x.DeviceIP.Contains(ipAddress));
                }
                else
                {
                    // With no IP given, the first configured device is used. First() throws on an
                    // empty device list, and the catch below turns that into a false return.
                    alarmDevice = _alarmDevices.First();
                }
                if (alarmDevice != null)
                {
                    // Relay numbers from commands and callers are 1-based, and the driver takes
                    // 0-based outputs. For example, relay 1 becomes output 0.
                    relay--;
                    if (alarmDevice.DeviceDriver.SetOutputState(relay, ONOFF))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                // The logged relay is the decremented value when the driver call threw, but the
                // original when the device lookup threw. For example, relay 3 failing in the
                // driver logs 2.
                Trace.WriteLineIf(_debugLevel > 2, "Unable to set relay " + relay.ToString() + " at " + ipAddress);
            }
            return false;
        }

        /// <summary>
        /// The situation's type must exist in the cache before an event is built, and
        /// ForwardEventToVx repeats the same lookup. A null cache makes Find throw, which is
        /// logged, and no event is sent.
        /// </summary>
        private void TriggerAlarmToVx(Alarm alarm)
        {
            if (alarm != null)
            {
                Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Alarm " + alarm.Name + " Triggered");
                vxSituation enableSit = alarm.GetCurrentSituation();
                if (enableSit != null)
                {
                    lock (_vxSystemLock)
                    {
                        Situation sit = null;
                        try
                        {
                            sit = _situations.Find(x => x.Type == enableSit.Type);
                        }
                        catch
                        {
                            Trace.WriteLineIf(_debugLevel > 0, "x.SituationType field missing from Vx sitlist");
                        }
                        if (sit != null)
                        {
                            NewEvent newEvent = CreateEvent(alarm);
                            ForwardEventToVx(newEvent);
                        }
                        else
                        {
                            Trace.WriteLineIf(_debugLevel > 0, "\nEnable Sit type, " + enableSit.Type + ", not found in Vx sitlist");
                        }
                    }
                }
                else
                {
                    Trace.WriteLineIf(_debugLevel > 0, "Alarm enable situation not found in config xml for Alarm " + alarm.Name);
                }
            }
        }

        /// <summary>
        /// Matches TriggerAlarmToVx apart from its messages. Which situation is sent depends only
        /// on GetCurrentSituation for the alarm's new state.
        /// </summary>
        private void ClearAlarmToVx(Alarm alarm)
        {
            if (alarm != null)
            {
                Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Alarm " + alarm.Name + " Cleared");
                vxSituation clearSit = alarm.GetCurrentSituation();
                if (clearSit != null)
                {
                    lock (_vxSystemLock)
                    {
                        Situation sit = null;
                        try
                        {
                            sit = _situations.Find(x => x.Type == clearSit.Type);
                        }
                        catch
                        {
                            Trace.WriteLineIf(_debugLevel > 0, "x.SituationType field missing from Vx sitlist");
                        }
                        if (sit != null)
                        {
                            NewEvent newEvent = CreateEvent(alarm);
                            ForwardEventToVx(newEvent);
                        }
                        else
                        {
                            Trace.WriteLineIf(_debugLevel > 0, "\nClear Sit type, " + clearSit.Type + ", not found in Vx sitlist");
                        }
                    }
                }
                else
                {
                    Trace.WriteLineIf(_debugLevel > 0, "Alarm clear situation not found in config xml for Alarm " + alarm.Name);
                }
            }
        }

        /// <summary>
        /// Called only after the caller found GetCurrentSituation non-null and present in the
        /// cache. The generator id is always this integration's id, and properties are copied in
        /// configuration order.
        /// </summary>
        private VxSdkNet.NewEvent CreateEvent(Alarm alarm)
        {
            vxSituation situation = alarm.GetCurrentSituation();

            NewEvent newEvent = new NewEvent();
            newEvent.GeneratorDeviceId = _settings.IntegrationId;
            // An empty source id or the placeholder both make this integration the event's source.
            if (string.IsNullOrEmpty(alarm.SourceDeviceId) || (alarm.SourceDeviceId == "USE_INTEGRATION_ID"))
            {
                newEvent.SourceDeviceId = _settings.IntegrationId;
            }
            else
            {
                newEvent.SourceDeviceId = alarm.SourceDeviceId;
            }
            newEvent.SituationType = situation.Type;

            // The timestamp is taken when the handler thread builds the event, so it lags the
            // input change by the queue delay.
            newEvent.Time = DateTime.UtcNow;
            List<KeyValuePair<string, string>> eventProperties = new List<KeyValuePair<string, string>>();
            if (situation.properties != null)
            {
                foreach (SituationProperty property in situation.properties)
                {
                    string key = property.Key;
                    string value = property.Value;
                    // Configured "threshold" or "value" properties left blank are filled with the
                    // alarm's latest reading, which only Halo messages set.
                    if ((key.ToLower() == "threshold") && (string.IsNullOrEmpty(value)))
                    {
                        value = alarm.Threshold;
                    }
                    if ((key.ToLower() == "value") && (string.IsNullOrEmpty(value)))
                    {
                        value = alarm.Value;
                    }
                    eventProperties.Add(new KeyValuePair<string, string>(key, value));
                }
            }
            // Properties are set only when there are any. ForwardEventToVx enumerates Properties
            // when debug is above 0, which relies on the SDK giving a non-null default.
            if (eventProperties.Count > 0)
            {
                newEvent.Properties = eventProperties;
            }
            return newEvent;
        }

        /// <summary>
        /// Runs the commands of the alarm's current situation, the same entry that was just
        /// forwarded, for triggers and clears alike.
        /// </summary>
        private void ProcessAlarmCommands(Alarm alarm)
        {
            if (alarm != null)
            {
                vxSituation currentSit = alarm.GetCurrentSituation();
                if (currentSit != null)
                {
                    if (currentSit.commands != null)
                    {
                        foreach (Command c in currentSit.commands)
                        {
                            ProcessCommand(currentSit, c);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs every command of a matched entry in order. Each command's failure is contained in
        /// ProcessCommand, so later commands still run.
        /// </summary>
        private void ProcessMatchedVxEvents(vxSituation situation)
        {
            if (situation != null)
            {
                if (situation.commands != null)
                {
                    foreach (Command c in situation.commands)
                    {
                        ProcessCommand(situation, c);
                    }
                }
            }
        }

        /// <summary>
        /// The command name is compared in lower case, and unknown names fall through the switch
        /// with no effect and no message. Numbers come from Convert.ToInt32, which gives 0 for a
        /// null string and throws on non-numeric text. That exception ends only this command,
        /// through the catch below.
        /// </summary>
        private void ProcessCommand(vxSituation vxSit, Command command)
        {
            try
            {
                Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Processing command " + command.Name);
                switch (command.Name.ToLower())
                {
                    case "setlayout":
                        int monitorNumber = Convert.ToInt32(command.Monitor);
                        // A null Layout throws in StringToMonitorLayout and is caught below.
                        VxSdkNet.Monitor.Layouts layout = StringToMonitorLayout(command.Layout);
                        SetLayout(monitorNumber, layout);
                        break;
                    case "displaycamera":
                        int displayMonitorNumber = Convert.ToInt32(command.Monitor);
                        int cellNumber = Convert.ToInt32(command.Cell);
                        // Configured cell numbers are 1-based and the SDK cell list is 0-based, so
                        // 1 becomes 0. A value of 0 is left at 0, so both "0" and "1" address the
                        // first cell.
                        if (cellNumber > 0)
                        {
                            cellNumber--;
                        }
                        int cameraNumber = Convert.ToInt32(command.Camera);
                        int seconds = 0;
                        if(!string.IsNullOrEmpty(command.PreviousSeconds))
                        {
                            seconds = Convert.ToInt32(command.PreviousSeconds);
                        }
                        DisplayCameraOnMonitor(cameraNumber, displayMonitorNumber, cellNumber, seconds);
                        break;
                    case "disconnectcamera":
                        int disconnectMonitorNumber = Convert.ToInt32(command.Monitor);
                        int disconnectCellNumber = Convert.ToInt32(command.Cell);
                        // This uses the same 1-based to 0-based cell conversion as displaycamera.
                        // A cell of 0 or 1 both map to the first cell.
                        if (disconnectCellNumber > 0)
                        {
                            disconnectCellNumber--;
                        }
                        Disconnect(disconnectMonitorNumber, disconnectCellNumber);
                        break;
                    case "gotopreset":
                        int presetCameraNumber = Convert.ToInt32(command.Camera);
                        SendGotoPreset(presetCameraNumber, command.Preset);
                        break;
                    case "runpattern":
                        int patternCameraNumber = Convert.ToInt32(command.Camera);
                        SendGotoPattern(patternCameraNumber, command.Pattern);
                        break;
                    case "setrelaystate":
                        int relayNumber = Convert.ToInt32(command.Relay);
                        int rState = Convert.ToInt32(command.State);
                        Trace.WriteLine("SetRelayState " + relayNumber.ToString() + " state to " + rState.ToString() + " on device at " + command.DeviceIP);
                        // An empty DeviceIP makes SetRelayState use the first configured device.
                        if(SetRelayState(relayNumber,rState,command.DeviceIP))
                        {
                            Trace.WriteLine("Relay state changed successfully");
                        }
                        else
                        {
                            Trace.WriteLine("Failed to SetRelayState " + relayNumber.ToString() + " state to " + rState.ToString() + " on device at " + command.DeviceIP);
                        }
                        break;
                    case "bookmark":
                        int bookmarkCameraNumber = Convert.ToInt32(command.Camera);
                        string desc = command.Description;
                        if(string.IsNullOrEmpty(desc))
                        {
                            // Without a description, the bookmark names the situation type of the
                            // entry that fired.
                            desc = "EventMonitor situation: " + vxSit.Type;
                        }
                        Trace.WriteLineIf(_debugLevel > 0, "BookMark " + bookmarkCameraNumber.ToString() + " Description " + desc);
                        CreateBookmark(bookmarkCameraNumber, desc);
                        break;
                    case "savemonitorstate":
                        int saveMonitorNumber = Convert.ToInt32(command.Monitor);
                        Trace.WriteLineIf(_debugLevel > 0, "SaveMonitorState " + saveMonitorNumber.ToString());
                        // monitor datasources are not refreshed so belt & suspenders
                        lock (_vxSystemLock)
                        {
                            VXSystem vxSystem = GetVxSystem();
                            if (vxSystem != null)
                            {
                                // Replaces the monitor cache here, outside the refresh thread's
                                // schedule, so the snapshot reflects current cell sources.
                                _monitors = vxSystem.Monitors;
                            }
                        }
                        // If the monitor is not in the cache, GetMonitor returns null and
                        // SaveMonitorState throws on it, which ends in the catch below.
                        VxSdkNet.Monitor mon = GetMonitor(saveMonitorNumber);
                        SaveMonitorState(mon);
                        break;
                    case "restoremonitorstate":
                        int restoreMonitorNumber = Convert.ToInt32(command.Monitor);
                        Trace.WriteLineIf(_debugLevel > 0, "RestoreMonitorState " + restoreMonitorNumber.ToString());
                        VxSdkNet.Monitor monitor = GetMonitor(restoreMonitorNumber);
                        // The restore is looked up by monitor number inside RestoreMonitorState.
                        // The monitor fetched on the previous line is not used.
                        RestoreMonitorState(restoreMonitorNumber);
                        break;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in ProcessCommand " + ex.Message);
            }
        }

        /// <summary>
        /// cellNumber is 0-based here. A missing monitor or a cell beyond the monitor's list is
        /// ignored without a message.
        /// </summary>
        private void Disconnect(int monitorNumber, int cellNumber)
        {
            Trace.WriteLineIf(_debugLevel > 0, "Disconnect Camera From Monitor " + monitorNumber.ToString() + " in Cell " + cellNumber.ToString());
            lock (_vxSystemLock)
            {
                VxSdkNet.Monitor monitor = GetMonitor(monitorNumber);
                if (monitor != null)
                {
                    if (monitor.MonitorCells.Count > cellNumber)
                    {
                        MonitorCell monitorCell = monitor.MonitorCells[cellNumber];
                        monitorCell.Disconnect();
                    }
                }
            }
        }

        /// <summary>
        /// The camera is found by its Number in the data source cache, and its Id is assigned to
        /// the cell. A missing camera or monitor, or an out-of-range cell, is only logged.
        /// </summary>
        private void DisplayCameraOnMonitor(int cameraNumber, int monitorNumber, int cellNumber = 0, int previousSeconds = 0)
        {
            Trace.WriteLineIf(_debugLevel > 0, "DisplayCamera " + cameraNumber.ToString() + " On Monitor " + monitorNumber.ToString() + " in Cell " + cellNumber.ToString());
            lock (_vxSystemLock)
            {
                DataSource dataSource = GetCamera(cameraNumber);
                VxSdkNet.Monitor monitor = GetMonitor(monitorNumber);
                if ((dataSource != null) && (monitor != null))
                {
                    if (monitor.MonitorCells.Count > cellNumber)
                    {
                        VxSdkNet.MonitorCell cell = monitor.MonitorCells[cellNumber];
                        cell.DataSourceId = dataSource.Id;
                        // A non-zero offset starts playback that many seconds before now in UTC,
                        // for example 30 gives UtcNow minus 30 s. Zero means live video.
                        if(previousSeconds != 0)
                        {
                            // TimeSpan(0,0,s) accepts negative values, so a negative
                            // PreviousSeconds would seek into the future.
                            cell.Time = DateTime.UtcNow - new TimeSpan(0, 0, previousSeconds);
                        }
                        else
                        {
                            cell.GoToLive();
                        }
                    }
                    else
                    {
                        Trace.WriteLineIf(_debugLevel > 0, "Unable to display Camera " + cameraNumber.ToString() + " on Monitor " + monitorNumber.ToString() + " in cell " + cellNumber.ToString());
                    }
                }
                else
                {
                    Trace.WriteLineIf(_debugLevel > 0, "Unable to display Camera " + cameraNumber.ToString() + " on Monitor " + monitorNumber.ToString());
                }
            }
        }

        /// <summary>
        /// Find returns null when no camera has the number, so the catch handles only exceptions,
        /// not a miss. Callers get null either way.
        /// </summary>
        private VxSdkNet.DataSource GetCamera(int cameraNumber)
        {
            VxSdkNet.DataSource dataSource = null;
            lock (_vxSystemLock)
            {
                if (_datasources != null)
                {
                    try
                    {
                        dataSource = _datasources.Find(x => x.Number == cameraNumber);
                    }
                    catch
                    {
                        Trace.WriteLineIf(_debugLevel > 0, "Camera " + cameraNumber.ToString() + " not found");
                    }
                }
            }
            return dataSource;
        }

        /// <summary>
        /// Looks a camera up by Id. GetCameraInCell uses it to turn a cell's DataSourceId back into
        /// a camera number.
        /// </summary>
        private DataSource GetCamera(string id)
        {
            DataSource dataSource = null;
            lock (_vxSystemLock)
            {
                if (_datasources != null)
                {
                    try
                    {
                        dataSource = _datasources.Find(x => x.Id == id);
                    }
                    catch
                    {
                        Trace.WriteLineIf(_debugLevel > 0, "Camera " + id + " not found");
                    }
                }
            }
            return dataSource;
        }


        /// <summary>
        /// A missing camera leaves dataSource null, the Id access throws, and the method returns an
        /// empty string.
        /// </summary>
        private string GetCameraUUID(int cameraNumber)
        {
            string uuid = string.Empty;
            lock (_vxSystemLock)
            {
                if (_datasources != null)
                {
                    try
                    {
                        DataSource dataSource = _datasources.Find(x => x.Number == cameraNumber);
                        uuid = dataSource.Id;
                        Trace.WriteLineIf(_debugLevel > 0, "Camera " + cameraNumber.ToString() + " found: " + uuid);
                    }
                    catch
                    {
                        Trace.WriteLineIf(_debugLevel > 0, "Camera " + cameraNumber.ToString() + " not found");
                    }
                }
            }
            return uuid;
        }

        /// <summary>
        /// Returns null when the cache is null or no monitor has the number.
        /// </summary>
        private VxSdkNet.Monitor GetMonitor(int monitorNumber)
        {
            VxSdkNet.Monitor monitor = null;
            lock (_vxSystemLock)
            {
                if (_monitors != null)
                {
                    try
                    {
                        monitor = _monitors.Find(x => x.Number == monitorNumber);
                    }
                    catch
                    {
                        Trace.WriteLineIf(_debugLevel > 0, "Monitor " + monitorNumber.ToString() + " not found");
                    }
                }
            }
            return monitor;
        }

        /// <summary>
        /// Uses the same pattern as GetCameraUUID over the monitor cache. An empty string means not
        /// found.
        /// </summary>
        private string GetMonitorUUID(int monitorNumber)
        {
            string uuid = string.Empty;
            lock(_vxSystemLock)
            {
                if (_monitors != null)
                {
                    try
                    {
                        VxSdkNet.Monitor monitor = _monitors.Find(x => x.Number == monitorNumber);
                        uuid = monitor.Id;
                        Trace.WriteLineIf(_debugLevel > 0, "Monitor " + monitorNumber.ToString() + " found: " + uuid);
                    }
                    catch
                    {
                        Trace.WriteLineIf(_debugLevel > 0, "Monitor " + monitorNumber.ToString() + " not found");
                    }
                }
            }
            return uuid;
        }

        /// <summary>
        /// Returns 0 for an unknown monitor, a cell beyond its list, an empty cell or a camera not
        /// in the cache. A result of 0 therefore cannot be told apart from a camera numbered 0.
        /// </summary>
        private int GetCameraInCell(int monitorNumber, int cellNumber)
        {
            int result = 0;
            lock(_vxSystemLock)
            {
                VxSdkNet.Monitor monitor = GetMonitor(monitorNumber);
                if (monitor != null)
                {
                    if (monitor.MonitorCells.Count > cellNumber)
                    {
                        MonitorCell monitorCell = monitor.MonitorCells[cellNumber];
                        DataSource camera = GetCamera(monitorCell.DataSourceId);
                        if (camera != null)
                        {
                            result = camera.Number;
                        }
                    }
                    else
                    {
                        Trace.WriteLineIf(_debugLevel > 0, "GetCameraInCell has fewer cells than " + cellNumber.ToString());
                    }
                }
                else
                {
                    Trace.WriteLineIf(_debugLevel > 0, "GetCameraInCell cannot find monitor " + monitorNumber.ToString());
                }
            }
            return result;
        }

        /// <summary>
        /// Public entry that reloads the monitor cache before saving, as the savemonitorstate
        /// command does. It returns false only when the monitor number is not found.
        /// </summary>
        public bool SaveMonitorState(int monitorNumber)
        {
            // monitor datasources are not refreshed so belt & suspenders
            lock (_vxSystemLock)
            {
                VXSystem vxSystem = GetVxSystem();
                if (vxSystem != null)
                {
                    _monitors = vxSystem.Monitors;
                }
            }
            // GetMonitor takes the lock again after it was released above. A reconnect in between
            // can leave the cache null, and the method then returns false.
            VxSdkNet.Monitor monitor = GetMonitor(monitorNumber);
            if (monitor != null)
            {
                SaveMonitorState(monitor);
                return true;
            }
            return false;
        }

        private void SaveMonitorState(VxSdkNet.Monitor monitor)
        {
            MonitorState monitorState = null;
            try
            {
                // _monitorStates is a plain list that is read and written without a lock. The
                // handler thread that runs commands and any public caller of
                // Save/RestoreMonitorState share it.
                monitorState = _monitorStates.Find(x => x.monitorNumber == monitor.Number);
            }
            catch
            { }
            // Only the first save per monitor is kept until a restore consumes it. Repeated saves,
            // for example from several alarms firing, cannot overwrite the original layout with an
            // alarm-driven one.
            if(monitorState == null)
            {
                monitorState = new MonitorState();
                monitorState.monitorNumber = monitor.Number;
                monitorState.layout = monitor.Layout;
                Trace.WriteLineIf(_debugLevel > 0, "Saving Monitor State " + monitor.Number.ToString() + " State saved, Layout = " + monitorState.layout.ToString());
                // Each cell's Index is stored as the SDK reports it. RestoreMonitorState subtracts
                // one from it before indexing the cell list.
                foreach (MonitorCell cell in monitor.MonitorCells)
                {
                    Trace.WriteLineIf(_debugLevel > 1, "   Cell " + cell.Index.ToString() + " dataSource: " + cell.DataSourceId);
                    CellData c = new CellData();
                    c.DataSourceId = cell.DataSourceId;
                    c.Index = cell.Index;
                    monitorState.cells.Add(c);
                }
                _monitorStates.Add(monitorState);
            }
            else
            {
                Trace.WriteLineIf(_debugLevel > 0, "Monitor " + monitor.Number.ToString() + " State already saved, not saving current state.");
            }
        }

        /// <summary>
        /// Applies the saved layout first, then restores each saved cell to live video of its saved
        /// source, or disconnects it when it had none. success becomes true once the monitor is
        /// found, even if some cells fail.
        /// </summary>
        public bool RestoreMonitorState(int monitorNumber)
        {
            bool success = false;
            MonitorState myMonitorState = null;
            try
            {
                myMonitorState = _monitorStates.Find(x => x.monitorNumber == monitorNumber);
            }
            catch
            { }
            if(myMonitorState != null)
            {
                VxSdkNet.Monitor monitor = GetMonitor(monitorNumber);
                if (monitor != null)
                {
                    monitor.Layout = myMonitorState.layout;
                    foreach (CellData cellData in myMonitorState.cells)
                    {
                        // Guards on Count >= Index because saved indices are treated as 1-based,
                        // so a cell with Index equal to the cell count still maps to the last
                        // element after subtracting one. An Index of 0 would pass this check and
                        // then index -1, which throws and is caught nowhere in this method.
                        if (monitor.MonitorCells.Count >= cellData.Index)
                        {
                            // do not touch cells outside the layout
                            bool cellIsVisible = CellIsVisible(myMonitorState.layout, cellData.Index - 1);
                            MonitorCell cell = monitor.MonitorCells[cellData.Index - 1];
                            if (cellIsVisible)
                            {
                                VxSdkNet.Results.Value result;
                                if (!string.IsNullOrEmpty(cellData.DataSourceId))
                                {
                                    cell.DataSourceId = cellData.DataSourceId;
                                    result = cell.GoToLive();
                                }
                                else
                                {
                                    result = cell.Disconnect();
                                }
                                if (result != VxSdkNet.Results.Value.OK)
                                {
                                    Trace.WriteLineIf(_debugLevel > 1, "Monitor " + monitorNumber.ToString() + " Cell " + (cellData.Index - 1).ToString() + " Failed to Restore, result = " + result.ToString());
                                }
                                else
                                {
                                    Trace.WriteLineIf(_debugLevel > 1, "Monitor " + monitorNumber.ToString() + " Cell " + (cellData.Index - 1).ToString() + " Restored, dataSourceId = " + cellData.DataSourceId);
                                }
                            }
                            else
                            {
                                Trace.WriteLineIf(_debugLevel > 1, "Monitor " + monitorNumber.ToString() + " Cell " + (cellData.Index - 1).ToString() + " not visible, not being restored");
                            }
                        }
                        else
                        {
                            Trace.WriteLineIf(_debugLevel > 0, "Error restoring Monitor " + monitorNumber.ToString() + " cell index " + (cellData.Index - 1).ToString() + " not present in layout ");
                        }
                    }
                    success = true;
                }
                // The saved state is removed whether or not the monitor was found. A later
                // SaveMonitorState for the same monitor therefore takes a fresh snapshot instead
                // of being blocked by a stale one.
                _monitorStates.Remove(myMonitorState);
            }
            else
            {
                Trace.WriteLineIf(_debugLevel > 0, "Monitor " + monitorNumber.ToString() + " restore state not found.");
            }                
            return success;
        }

        /// <summary>
        /// Returns null when the camera is missing from the cache, and the callers treat null as no
        /// PTZ control.
        /// </summary>
        private PtzController GetPTZController(int cameraNumber)
        {
            PtzController ptzc = null;
            lock (_vxSystemLock)
            {
                try
                {
                    // A missing camera yields null here, and the exception is caught and logged as
                    // no controller.
                    ptzc = GetCamera(cameraNumber).PTZController;
                }
                catch
                {
                    Trace.WriteLineIf(_debugLevel > 0, "Unable to get PTZController for " + cameraNumber.ToString());
                }
            }
            return ptzc;
        }

        /// <summary>
        /// Returns true only when TriggerPreset answers OK. When the name is not found, the
        /// available preset names are logged to help correct the configuration. ProcessCommand does
        /// not use the return value.
        /// </summary>
        private bool SendGotoPreset(int camera, string presetStr)
        {
            bool success = false;
            VxSdkNet.Results.Value result = VxSdkNet.Results.Value.UnknownError;
            try
            {
                Trace.WriteLineIf(_debugLevel > 0, "GotoPreset " + presetStr + " Camera " + camera.ToString());
                lock (_vxSystemLock)
                {
                    PtzController ptzc = GetPTZController(camera);
                    if (ptzc != null)
                    {
                        List<Preset> presets = ptzc.Presets;
                        // Presets are matched by exact name. Any other result code counts as
                        // failure.
                        Preset preset = presets.Find(x => x.Name == presetStr);
                        if (preset != null)
                        {
                            result = ptzc.TriggerPreset(preset);
                        }
                        else
                        {
                            Trace.WriteLineIf(_debugLevel > 0, "Unable to find preset " + presetStr);
                            Trace.WriteLineIf(_debugLevel > 0, "Available:");
                            foreach (Preset p in presets)
                            {
                                Trace.WriteLineIf(_debugLevel > 0, "   " + p.Name);
                            }
                        }
                    }
                    else
                    {
                        Trace.WriteLineIf(_debugLevel > 0, "No PTZController for camera " + camera.ToString() + " Unable to call Preset " + presetStr);
                    }
                }
            }
            catch
            {
                Trace.WriteLineIf(_debugLevel > 0, "Exception, Unable to call Preset " + presetStr + " on camera " + camera.ToString());
            }
            if(result == VxSdkNet.Results.Value.OK)
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Unlike SendGotoPreset, a missing pattern name is not logged and the TriggerPattern
        /// result is not checked.
        /// </summary>
        private void SendGotoPattern(int camera, string patternStr)
        {
            try
            {
                Trace.WriteLineIf(_debugLevel > 0, "GotoPattern " + patternStr + " Camera " + camera.ToString());
                lock (_vxSystemLock)
                {
                    PtzController ptzc = GetPTZController(camera);
                    if (ptzc != null)
                    {
                        VxSdkNet.Pattern pattern = ptzc.Patterns.Find(x => x.Name == patternStr);
                        if (pattern != null)
                        {
                            ptzc.TriggerPattern(pattern);
                        }
                    }
                    else
                    {
                        Trace.WriteLineIf(_debugLevel > 0, "No PTZController, Unable to call Pattern " + patternStr);
                    }
                }
            }
            catch
            {
                Trace.WriteLineIf(_debugLevel > 0, "Exception, Unable to call Pattern " + patternStr);
            }
        }

        /// <summary>
        /// Bookmarks the camera with the given number. Without a connection nothing happens, and a
        /// result other than OK is logged with its code.
        /// </summary>
        private void CreateBookmark(int camera, string description)
        {
            try
            {
                lock (_vxSystemLock)
                {
                    VXSystem vxSystem = GetVxSystem();
                    if (vxSystem != null)
                    {
                        VxSdkNet.DataSource dataSource = GetCamera(camera);
                        // The bookmark time is stamped at command time in UTC. A missing camera
                        // throws, and the exception is logged.
                        NewBookmark bookmark = new NewBookmark() { Description = description, Time = DateTime.Now.ToUniversalTime(), DataSourceId = dataSource.Id };
                        VxSdkNet.Results.Value result = vxSystem.AddBookmark(bookmark);
                        if (result != VxSdkNet.Results.Value.OK)
                        {
                            Trace.WriteLineIf(_debugLevel > 0, "Unable to create BookMark for camera " + camera.ToString() + " Result: " + result.ToString());
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLineIf(_debugLevel > 0, "Unable to create BookMark for camera " + camera.ToString() + " Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the new connection into the referenced field. An OK login and an active grace
        /// period both count as success; any other result disposes the connection and returns
        /// false. The licence-related codes get a message at every debug level.
        /// </summary>
        private bool ConnectVxSystem(ref VxSdkNet.VXSystem vxSystem, string userName, string password, string ipAddress, int port, bool useSSL)
        {
            bool result = false;
            // Every connection uses SSL. A failed login nulls the out reference, so callers see no
            // system.
            vxSystem = new VxSdkNet.VXSystem(ipAddress, port, useSSL, "YOUR_INTEGRATION_KEY");
            VxSdkNet.Results.Value loginVal = vxSystem.Login(userName, password);
            if (loginVal == VxSdkNet.Results.Value.OK)
            {
                Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Logged into EvroNor at " + ipAddress);
                result = true;
            }
            else if (loginVal == VxSdkNet.Results.Value.SdkLicenseGracePeriodActive)
            {
                Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Logged into EvroNor at " + ipAddress + " Warning: License Grace period active");
                if (vxSystem != null)
                {
                    // The expiry is shown converted to local date and time.
                    DateTime gd = vxSystem.GraceLicenseExpirationTime;
                    Trace.WriteLine(string.Format("This system has not been licensed to run this integration.  The grace period for this license is active but will expire on {0} at {1}.  This integration will cease to function if the system remains unlicensed when the grace period expires.", gd.ToLocalTime().ToShortDateString(), gd.ToLocalTime().ToShortTimeString()));
                    result = true;
                }
            }
            else
            {
                Trace.WriteLineIf(_debugLevel > 0, DateTime.Now.ToString() + " Unable to log user " + userName + " into EvroNor at " + ipAddress);
                Trace.WriteLineIf(_debugLevel > 2, "   result " + loginVal.ToString());
                switch (loginVal)
                {
                    case VxSdkNet.Results.Value.InvalidLicense:
                    case VxSdkNet.Results.Value.SdkLicenseKeyEmpty:
                    case VxSdkNet.Results.Value.LicenseRequired:
                    case VxSdkNet.Results.Value.SdkLicenseExpired:
                    case VxSdkNet.Results.Value.SdkLicenseGracePeriodExpired:
                    case VxSdkNet.Results.Value.NoLicense:
                    case VxSdkNet.Results.Value.SdkLicenseKeyInvalid:
                        Trace.WriteLine(DateTime.Now.ToString() + " License is required or expired.  Code: " + loginVal.ToString() + " Please verify the system contains a valid license for the integration");
                        break;
                }
                result = false;
                vxSystem.Dispose();
                vxSystem = null;
            }
            return result;
        }

        /// <summary>
        /// Injects through _vxSystem directly rather than through GetVxSystem, so it never triggers
        /// a reconnect. It returns false when the type is missing from the cache or the core does
        /// not answer OK, and its callers ignore the result.
        /// </summary>
        private bool ForwardEventToVx(VxSdkNet.NewEvent newEvent)
        {
            bool success = false;
            Situation situation = null;
            lock (_vxSystemLock)
            {
                try
                {
                    situation = _situations.Find(x => x.Type == newEvent.SituationType);
                }
                catch
                {
                    Trace.WriteLineIf(_debugLevel > 0, "Situation " + newEvent.SituationType + " not found.");
                }
                if (situation != null)
                {
                    Trace.WriteLineIf(_debugLevel > 0, "\n Event match found: injecting Vx Event");
                    Trace.WriteLineIf(_debugLevel > 0, "   GeneratorDeviceId: " + newEvent.GeneratorDeviceId);
                    Trace.WriteLineIf(_debugLevel > 0, "   SourceDeviceId   : " + newEvent.SourceDeviceId);
                    Trace.WriteLineIf(_debugLevel > 0, "   Situation        : " + newEvent.SituationType);
                    if (_debugLevel > 0)
                    {
                        foreach (KeyValuePair<string, string> prop in newEvent.Properties)
                        {
                            Trace.WriteLine("   Property         : " + prop.Key + " , " + prop.Value);
                        }
                    }
                    VxSdkNet.Results.Value result = _vxSystem.InjectEvent(newEvent);
                    if (result != VxSdkNet.Results.Value.OK)
                    {
                        Trace.WriteLineIf(_debugLevel > 0, "ForwardEventToVx failed to inject event into Vx: " + result.ToString());
                    }
                    else
                    {
                        success = true;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Returns false when the monitor is not in the cache. ProcessCommand ignores the result.
        /// </summary>
        private bool SetLayout(int monitorNumber, VxSdkNet.Monitor.Layouts layout)
        {
            Trace.WriteLineIf(_debugLevel > 0, "SetLayout " + layout.ToString() + " Monitor " + monitorNumber.ToString());
            bool success = false;
            lock (_vxSystemLock)
            {
                VxSdkNet.Monitor monitor = GetMonitor(monitorNumber);
                if (monitor != null)
                {
                    monitor.Layout = layout;
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Matching ignores case but not spacing, so "1+4 (tall)" must be written with its space
        /// and parentheses exactly. A null string throws on ToLower.
        /// </summary>
        private VxSdkNet.Monitor.Layouts StringToMonitorLayout(string layoutStr)
        {
            switch(layoutStr.ToLower())
            {
                case "1x1":
                    return VxSdkNet.Monitor.Layouts.CellLayout1x1;
                case "1x2":
                    return VxSdkNet.Monitor.Layouts.CellLayout1x2;
                case "2x1":
                    return VxSdkNet.Monitor.Layouts.CellLayout2x1;
                case "2x2":
                    return VxSdkNet.Monitor.Layouts.CellLayout2x2;
                case "2x3":
                    return VxSdkNet.Monitor.Layouts.CellLayout2x3;
                case "3x2":
                    return VxSdkNet.Monitor.Layouts.CellLayout3x2;
                case "3x3":
                    return VxSdkNet.Monitor.Layouts.CellLayout3x3;
                case "4x3":
                    return VxSdkNet.Monitor.Layouts.CellLayout4x3;
                case "4x4":
                    return VxSdkNet.Monitor.Layouts.CellLayout4x4;
                case "5x5":
                    return VxSdkNet.Monitor.Layouts.CellLayout5x5;
                case "1+12":
                    return VxSdkNet.Monitor.Layouts.CellLayout1plus12;
                case "2+8":
                    return VxSdkNet.Monitor.Layouts.CellLayout2plus8;
                case "3+4":
                    return VxSdkNet.Monitor.Layouts.CellLayout3plus4;
                case "1+5":
                    return VxSdkNet.Monitor.Layouts.CellLayout1plus5;
                case "1+7":
                    return VxSdkNet.Monitor.Layouts.CellLayout1plus7;
                case "12+1":
                    return VxSdkNet.Monitor.Layouts.CellLayout12plus1;
                case "8+2":
                    return VxSdkNet.Monitor.Layouts.CellLayout8plus2;
                case "1+1+4":
                    return VxSdkNet.Monitor.Layouts.CellLayout1plus1plus4;
                case "1+4 (tall)":
                    return VxSdkNet.Monitor.Layouts.CellLayout1plus4tall;
                case "1+4 (wide)":
                    return VxSdkNet.Monitor.Layouts.CellLayout1plus4wide;
                case "monitorwall":
                    return VxSdkNet.Monitor.Layouts.MonitorWall;
            }
            // An unknown or unrecognised layout string falls back to 2x2 instead of failing the
            // command.
            return VxSdkNet.Monitor.Layouts.CellLayout2x2;
        }

        /// <summary>
        /// Gives the number of visible cells for a layout. For example, 3+4 gives 7 and 2+8 gives
        /// 10.
        /// </summary>
        private int GetCellCount(VxSdkNet.Monitor.Layouts layout)
        {
            switch (layout)
            {
                case VxSdkNet.Monitor.Layouts.CellLayout1x1:
                    return 1;
                case VxSdkNet.Monitor.Layouts.CellLayout1x2:
                case VxSdkNet.Monitor.Layouts.CellLayout2x1:
                    return 2;
                case VxSdkNet.Monitor.Layouts.CellLayout2x2:
                    return 4;
                case VxSdkNet.Monitor.Layouts.CellLayout2x3:
                case VxSdkNet.Monitor.Layouts.CellLayout3x2:
                case VxSdkNet.Monitor.Layouts.CellLayout1plus5:
                    return 6;
                case VxSdkNet.Monitor.Layouts.CellLayout3x3:
                    return 9;
                case VxSdkNet.Monitor.Layouts.CellLayout4x3:
                case VxSdkNet.Monitor.Layouts.CellLayout1plus12:
                    return 12;
                case VxSdkNet.Monitor.Layouts.CellLayout4x4:
                    return 16;
                case VxSdkNet.Monitor.Layouts.CellLayout2plus8:
                case VxSdkNet.Monitor.Layouts.CellLayout8plus2:
                    return 10;
                case VxSdkNet.Monitor.Layouts.CellLayout3plus4:
                    return 7;
                case VxSdkNet.Monitor.Layouts.CellLayout1plus7:
                    return 8;
                case VxSdkNet.Monitor.Layouts.CellLayout12plus1:
                    return 13;
                case VxSdkNet.Monitor.Layouts.CellLayout1plus4tall:
                case VxSdkNet.Monitor.Layouts.CellLayout1plus4wide:
                    return 5;
                // Layouts not listed, including MonitorWall, are treated as 4 cells when deciding
                // which saved cells are restored.
                default:
                    return 4;
            }
        }

        /// <summary>
        /// Receives the saved 1-based index minus one from RestoreMonitorState. A cell is restored
        /// only when that index is below the layout's cell count.
        /// </summary>
        private bool CellIsVisible(VxSdkNet.Monitor.Layouts layout, int index)
        {
            bool result = false;
            int cellCount = GetCellCount(layout);
            // Index is zero-based. For example, in a 1+5 layout (6 cells) indices 0 to 5 are
            // visible.
            if(index < cellCount)
            {
                result = true;
            }
            return result;
        }
    }
}
