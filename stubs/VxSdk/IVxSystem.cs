// Stand-in for the native EvroNor SDK, written for this project: the system a login opens, its
// lists, the objects it adds and deletes, and the events it injects and delivers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace VxSdk
{
    [StructLayout(LayoutKind.Explicit, Size = 72)]
    public unsafe struct IVxSystem
    {
        [FieldOffset(0)] public int handle;
        /// <summary>Empty: the stand-in grants no licence grace period.</summary>
        [FieldOffset(8)] public fixed sbyte graceLicenseExpirationTime[64];

        internal static IVxSystem* Create(SystemData data)
        {
            return NativeMethods.Create<IVxSystem>(data);
        }

        private SystemData Data => NativeMethods.Owner<SystemData>(handle);

        /// <summary>
        /// A filter names a field of the listed objects (Type, Name, Id, Number, ...) and the value
        /// it must hold, compared without case.
        /// </summary>
        private static List<T> Filter<T>(List<T> items, IEnumerable<KeyValuePair<string, string>> filters)
        {
            return items.Where(item => filters == null || filters.All(f =>
            {
                var field = typeof(T).GetField(f.Key, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
                return field != null && string.Equals(Convert.ToString(field.GetValue(item)), f.Value, StringComparison.OrdinalIgnoreCase);
            })).ToList();
        }

        public IntPtr[] GetDataSources(IEnumerable<KeyValuePair<string, string>> filters)
        {
            var list = Filter(Data.DataSources, filters);
            return list.Select(x => (IntPtr)IVxDataSource.Create(x)).ToArray();
        }

        public IntPtr[] GetDevices(IEnumerable<KeyValuePair<string, string>> filters)
        {
            var list = Filter(Data.Devices, filters);
            return list.Select(x => (IntPtr)IVxDevice.Create(x)).ToArray();
        }

        public IntPtr[] GetSituations(IEnumerable<KeyValuePair<string, string>> filters)
        {
            var list = Filter(Data.Situations, filters);
            return list.Select(x => (IntPtr)IVxSituation.Create(x)).ToArray();
        }

        public IntPtr[] GetMonitors(IEnumerable<KeyValuePair<string, string>> filters)
        {
            var list = Filter(Data.Monitors, filters);
            return list.Select(x => (IntPtr)IVxMonitor.Create(x)).ToArray();
        }

        public IntPtr[] GetEvents(IEnumerable<KeyValuePair<string, string>> filters)
        {
            var data = Data;
            return Filter(data.Events, filters).Select(x => (IntPtr)IVxEvent.Create(data, x)).ToArray();
        }

        /// <summary>The device at the system's own address, or null.</summary>
        public IVxDevice* GetHostDevice()
        {
            var data = Data;
            var device = data.Devices.Find(d => d.Ip == data.Host);
            return device == null ? null : IVxDevice.Create(device);
        }

        public VxResult AddDevice(DeviceData device)
        {
            if (string.IsNullOrEmpty(device.Name))
                return VxResult.InvalidParameters;
            device.Id = Guid.NewGuid().ToString();
            Data.Devices.Add(device);
            return VxResult.OK;
        }

        public VxResult AddSituation(SituationData situation)
        {
            if (string.IsNullOrEmpty(situation.Type))
                return VxResult.InvalidParameters;
            if (Data.Situations.Exists(s => s.Type == situation.Type))
                return VxResult.Conflict;
            situation.System = Data;
            Data.Situations.Add(situation);
            return VxResult.OK;
        }

        public VxResult DeleteSituation(IVxSituation* situation)
        {
            return Data.Situations.Remove(NativeMethods.Owner<SituationData>(situation->handle)) ? VxResult.OK : VxResult.InvalidParameters;
        }

        public VxResult AddBookmark(BookmarkData bookmark)
        {
            if (!Data.DataSources.Exists(d => d.Id == bookmark.DataSourceId))
                return VxResult.InvalidParameters;
            bookmark.Id = Guid.NewGuid().ToString();
            Data.Bookmarks.Add(bookmark);
            return VxResult.OK;
        }

        /// <summary>
        /// Stores the event and hands it to every subscriber of its situation type, on the
        /// caller's thread.
        /// </summary>
        public VxResult InjectEvent(EventData newEvent)
        {
            var situation = Data.Situations.Find(s => s.Type == newEvent.SituationType);
            if (situation == null)
                return VxResult.InvalidParameters;
            newEvent.Id = Guid.NewGuid().ToString();
            newEvent.AckState = situation.IsAckNeeded ? 1 : 4;
            Data.Events.Add(newEvent);
            foreach (var subscriber in Data.Subscribers.ToList())
            {
                if (!subscriber.Value.Contains(newEvent.SituationType))
                    continue;
                var vxEvent = IVxEvent.Create(Data, newEvent);
                ((delegate* unmanaged[Cdecl]<IVxEvent*, void>)subscriber.Key)(vxEvent);
            }
            return VxResult.OK;
        }

        public VxResult SubscribeToEventsByType(IntPtr callback, List<string> situationTypes)
        {
            if (callback == IntPtr.Zero || situationTypes.Count == 0)
                return VxResult.InvalidParameters;
            Data.Subscribers.Add(new KeyValuePair<IntPtr, List<string>>(callback, situationTypes));
            return VxResult.OK;
        }

        public VxResult UnsubscribeToEvents(IntPtr callback)
        {
            Data.Subscribers.RemoveAll(s => s.Key == callback);
            return VxResult.OK;
        }

        public void Delete()
        {
            fixed (IVxSystem* self = &this)
                NativeMethods.Release(self);
        }
    }
}
