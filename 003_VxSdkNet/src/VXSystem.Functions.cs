/*
 * Connects to a native VX system and forwards queries and changes to it. The constructor fills an
 * unmanaged login structure with the host, port and SSL flag. `Login` adds the credentials and
 * submits it, and on success stores the native system pointer that every later call dereferences.
 * Event subscription passes a function pointer for a delegate kept in `_callback`. `Close`
 * unsubscribes, deletes the native system and frees the login structure, so it must be the last
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
    /// <summary>
    /// The calls of VXSystem that go to the native SDK.
    /// </summary>
    public partial class VXSystem
    {
        private readonly string _licenseKey;

        /// <summary>
        /// Nothing is sent until Login.
        /// </summary>
        public unsafe VXSystem(string host, int port, bool useSsl, string licenseKey)
        {
            _licenseKey = licenseKey;
            // This block is unmanaged memory, not garbage-collected. Only `Close` frees it, using
            // the same size.
            _loginInfo = (VxLoginInfo*)VxMarshal.Allocate(sizeof(VxLoginInfo));
            _loginInfo->port = port;
            _loginInfo->useSsl = (byte)(useSsl ? 1 : 0);
            // The host is written into a fixed 128-byte field of the login structure, as are the
            // user name and password in `Login`.
            NativeMethods.Write(_loginInfo->ipAddress, 128, host);
        }

        public unsafe Results.Value Login(string userName, string password)
        {
            NativeMethods.Write(_loginInfo->username, 128, userName);
            NativeMethods.Write(_loginInfo->password, 128, password);
            IVxSystem* system;
            var result = (Results.Value)NativeMethods.VxSubmitLogin(_loginInfo, _licenseKey, out system);
            // A failed login that returns no system leaves any earlier `_system` in place, so the
            // returned result code is the only sign of failure.
            if (system != null)
                _system = system;
            return result;
        }

        public unsafe void Close()
        {
            if (_system != null)
            {
                // Unsubscribing has to happen before `Delete`, because it calls through `_system`.
                UnsubscribeToEvents();
                _system->Delete();
                _system = null;
            }
            if (_loginInfo != null)
            {
                // Each pointer is nulled after release, so calling `Close` again does nothing.
                VxMarshal.Free(_loginInfo, sizeof(VxLoginInfo));
                _loginInfo = null;
            }
        }

        public unsafe DateTime GraceLicenseExpirationTime
        {
            // This dereferences `_system`, so it needs a successful `Login` and must not run after
            // `Close`.
            get { return Structs.FromVxSdkTime(_system->graceLicenseExpirationTime); }
        }

        public event InternalEventDelegate InternalEvent
        {
            // `Delegate.Combine` and `Remove` keep `_sdkEvent` as a multicast chain, and removing
            // the last handler leaves it null.
            add { _sdkEvent = (InternalEventDelegate)Delegate.Combine(_sdkEvent, value); }
            remove { _sdkEvent = (InternalEventDelegate)Delegate.Remove(_sdkEvent, value); }
        }

        private static IEnumerable<KeyValuePair<string, string>> NativeFilters(Dictionary<Filters.Value, string> filters)
        {
            // A null dictionary stays null through `?.`. Otherwise each enum key becomes its
            // member name, for example `Filters.Value.Linked` with "true" becomes ("Linked",
            // "true"), and the pairs are materialized into a list.
            return filters?.Select(f => new KeyValuePair<string, string>(f.Key.ToString(), f.Value)).ToList();
        }

        public unsafe List<DataSource> GetDataSources(Dictionary<Filters.Value, string> filters)
        {
            // Each native pointer is wrapped in a new `DataSource`, in the order the native list
            // gives. The `Get*` methods below follow the same pattern.
            return _system->GetDataSources(NativeFilters(filters)).Select(p => new DataSource((VxSdk.IVxDataSource*)p)).ToList();
        }

        public unsafe List<Device> GetDevices(Dictionary<Filters.Value, string> filters)
        {
            return _system->GetDevices(NativeFilters(filters)).Select(p => new Device((VxSdk.IVxDevice*)p)).ToList();
        }

        public unsafe List<Event> GetEvents(Dictionary<Filters.Value, string> filters)
        {
            return _system->GetEvents(NativeFilters(filters)).Select(p => new Event((VxSdk.IVxEvent*)p)).ToList();
        }

        public unsafe List<Monitor> GetMonitors(Dictionary<Filters.Value, string> filters)
        {
            return _system->GetMonitors(NativeFilters(filters)).Select(p => new Monitor((VxSdk.IVxMonitor*)p)).ToList();
        }

        public unsafe List<Situation> GetSituations(Dictionary<Filters.Value, string> filters)
        {
            return _system->GetSituations(NativeFilters(filters)).Select(p => new Situation((VxSdk.IVxSituation*)p)).ToList();
        }

        private unsafe Device _GetHostDevice()
        {
            var device = _system->GetHostDevice();
            return device == null ? null : new Device(device);
        }

        /// <summary>
        /// The delegate receives the events of the given situations' types. The handler is kept in
        /// the static _systemEvent, so the last subscription made in the process receives them.
        /// </summary>
        public unsafe Results.Value SubscribeToEventsByType(EventDelegate eventDelegate, List<Situation> situations, bool includeInitial)
        {
            _eventDelegate = eventDelegate;
            _systemEvent = eventDelegate;
            // The delegate is held in a field because `GetFunctionPointerForDelegate` does not
            // keep it alive. If it were collected, native code would call into freed memory.
            _callback = new EventCallbackDelegate(_FireEvent);
            // Only each situation's `Type` is sent, so two situations of the same type subscribe
            // to that type twice in the list.
            return (Results.Value)_system->SubscribeToEventsByType(Marshal.GetFunctionPointerForDelegate(_callback), situations.Select(s => s.Type).ToList());
        }

        public unsafe Results.Value UnsubscribeToEvents()
        {
            // With no active subscription there is nothing to remove, and the call reports OK.
            if (_callback == null)
                return Results.Value.OK;
            // Unsubscribing must pass the pointer of the same delegate that was subscribed, which
            // is why `_callback` is only cleared afterwards.
            var result = (Results.Value)_system->UnsubscribeToEvents(Marshal.GetFunctionPointerForDelegate(_callback));
            _callback = null;
            return result;
        }

        public unsafe Results.Value InjectEvent(NewEvent newEvent)
        {
            // `Properties` must not be null, or `Select` throws before anything is sent.
            var vxEvent = new EventData
            {
                SituationType = newEvent.SituationType,
                SourceDeviceId = newEvent.SourceDeviceId,
                GeneratorDeviceId = newEvent.GeneratorDeviceId,
                Time = NativeMethods.Time(newEvent.Time),
                Properties = newEvent.Properties.Select(p => new PropertyData { Key = p.Key, Value = p.Value }).ToList()
            };
            return (Results.Value)_system->InjectEvent(vxEvent);
        }

        public unsafe Results.Value AddDevice(NewDevice newDevice)
        {
            return (Results.Value)_system->AddDevice(new DeviceData
            {
                Name = newDevice.Name,
                Model = newDevice.Model,
                Version = newDevice.Version,
                Ip = newDevice.Ip,
                Port = newDevice.Port,
                Type = newDevice.Type.ToString()
            });
        }

        public unsafe Results.Value AddSituation(NewSituation newSituation)
        {
            return (Results.Value)_system->AddSituation(new SituationData
            {
                Type = newSituation.Type,
                Name = newSituation.Name,
                SourceDeviceId = newSituation.SourceDeviceId ?? string.Empty,
                IsAckNeeded = newSituation.IsAckNeeded,
                ShouldAudiblyNotify = newSituation.ShouldAudiblyNotify,
                ShouldExpandBanner = newSituation.ShouldExpandBanner,
                ShouldLog = newSituation.ShouldLog,
                ShouldNotify = newSituation.ShouldNotify,
                ShouldPopupBanner = newSituation.ShouldPopupBanner,
                AutoAcknowledge = newSituation.AutoAcknowledge,
                Severity = newSituation.Severity,
                SnoozeIntervals = newSituation.SnoozeIntervals.ToList()
            });
        }

        public unsafe Results.Value DeleteSituation(Situation situation)
        {
            // The native situation pointer is passed directly, so the `Situation` must not have
            // been released yet.
            return (Results.Value)_system->DeleteSituation(situation._situation);
        }

        public unsafe Results.Value AddBookmark(NewBookmark newBookmark)
        {
            return (Results.Value)_system->AddBookmark(new BookmarkData
            {
                DataSourceId = newBookmark.DataSourceId,
                Description = newBookmark.Description,
                Time = NativeMethods.Time(newBookmark.Time)
            });
        }
    }
}
