// Stand-in for the native EvroNor SDK, written for this project: the unmanaged objects the
// VxSdkNet wrapper points at. Every fixed offset that the wrapper reads holds the field it names;
// a handle at offset 0 finds the system object the struct stands for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace VxSdk
{
    [StructLayout(LayoutKind.Explicit, Size = 416)]
    public unsafe struct IVxDataSource
    {
        [FieldOffset(0)] public int handle;
        [FieldOffset(4)] public int number;
        [FieldOffset(8)] public byte isPtz;
        [FieldOffset(9)] public byte canPixelSearch;
        [FieldOffset(16)] public fixed sbyte id[64];
        [FieldOffset(80)] public fixed sbyte name[128];

        internal static IVxDataSource* Create(DataSourceData data)
        {
            var p = NativeMethods.Create<IVxDataSource>(data);
            p->number = data.Number;
            p->isPtz = (byte)(data.IsPtz ? 1 : 0);
            p->canPixelSearch = (byte)(data.CanPixelSearch ? 1 : 0);
            NativeMethods.Write(p->id, 64, data.Id);
            NativeMethods.Write(p->name, 128, data.Name);
            return p;
        }

        public IntPtr[] GetDataInterfaces()
        {
            var list = NativeMethods.Owner<DataSourceData>(handle).DataInterfaces;
            return list.Select(x => (IntPtr)IVxDataInterface.Create(x)).ToArray();
        }

        /// <summary>The stand-in's data sources run no analytics.</summary>
        public int[] GetAnalyticCapabilities()
        {
            return new int[0];
        }

        public int[] GetAnalyticBehaviorTypes()
        {
            return new int[0];
        }

        public IVxDevice* GetHostDevice()
        {
            var data = NativeMethods.Owner<DataSourceData>(handle);
            return IVxDevice.Find(data.System, data.HostDeviceId);
        }

        /// <summary>The endpoint of the first RTSP interface, or empty.</summary>
        public string GetRtspEndpoint()
        {
            return NativeMethods.Owner<DataSourceData>(handle).DataInterfaces.Find(d => d.Protocol == "RtspRtp")?.DataEndpoint ?? string.Empty;
        }

        /// <summary>Null for a camera that cannot move.</summary>
        public IVxPtzController* GetPtzController()
        {
            var data = NativeMethods.Owner<DataSourceData>(handle);
            return data.IsPtz ? NativeMethods.Create<IVxPtzController>(data) : null;
        }

        public void Delete()
        {
            fixed (IVxDataSource* self = &this)
                NativeMethods.Release(self);
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 336)]
    public unsafe struct IVxDataInterface
    {
        [FieldOffset(0)] public int handle;
        [FieldOffset(4)] public int protocol;
        [FieldOffset(8)] public byte supportsMulticast;
        [FieldOffset(16)] public fixed sbyte id[64];

        /// <summary>Protocol numbers follow DataInterface.StreamProtocols.</summary>
        private static readonly string[] Protocols = { "Unknown", "MjpegPull", "RtspRtp" };

        internal static IVxDataInterface* Create(DataInterfaceData data)
        {
            var p = NativeMethods.Create<IVxDataInterface>(data);
            p->protocol = Math.Max(0, Array.IndexOf(Protocols, data.Protocol));
            p->supportsMulticast = (byte)(data.SupportsMulticast ? 1 : 0);
            NativeMethods.Write(p->id, 64, data.Id);
            return p;
        }

        /// <summary>The stand-in serves no transcoded streams.</summary>
        public int _getIsTranscoded_()
        {
            return 0;
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 464)]
    public unsafe struct IVxDevice
    {
        [FieldOffset(0)] public int handle;
        [FieldOffset(4)] public int port;
        [FieldOffset(8)] public fixed sbyte id[64];
        [FieldOffset(72)] public fixed sbyte name[128];
        [FieldOffset(200)] public fixed sbyte ip[64];
        [FieldOffset(264)] public fixed sbyte type[64];
        [FieldOffset(328)] public fixed sbyte version[64];

        internal static IVxDevice* Create(DeviceData data)
        {
            var p = NativeMethods.Create<IVxDevice>(data);
            p->port = data.Port;
            NativeMethods.Write(p->id, 64, data.Id);
            NativeMethods.Write(p->name, 128, data.Name);
            NativeMethods.Write(p->ip, 64, data.Ip);
            NativeMethods.Write(p->type, 64, data.Type);
            NativeMethods.Write(p->version, 64, data.Version);
            return p;
        }

        /// <summary>The system's device with this id, or null.</summary>
        internal static IVxDevice* Find(SystemData system, string deviceId)
        {
            var device = system.Devices.Find(d => d.Id == deviceId);
            return device == null ? null : Create(device);
        }

        public VxResult SetPort(int value)
        {
            NativeMethods.Owner<DeviceData>(handle).Port = port = value;
            return VxResult.OK;
        }

        public VxResult SetVersion(string value)
        {
            NativeMethods.Owner<DeviceData>(handle).Version = value;
            fixed (sbyte* v = version)
                NativeMethods.Write(v, 64, value);
            return VxResult.OK;
        }

        public void Delete()
        {
            fixed (IVxDevice* self = &this)
                NativeMethods.Release(self);
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 488)]
    public unsafe struct IVxSituation
    {
        [FieldOffset(0)] public int handle;
        [FieldOffset(4)] public byte isAckNeeded;
        [FieldOffset(5)] public byte shouldAudiblyNotify;
        [FieldOffset(6)] public byte shouldExpandBanner;
        [FieldOffset(7)] public byte shouldLog;
        [FieldOffset(8)] public byte shouldNotify;
        [FieldOffset(9)] public byte shouldPopupBanner;
        [FieldOffset(10)] public fixed sbyte name[128];
        [FieldOffset(266)] public fixed sbyte sourceDeviceId[64];
        [FieldOffset(330)] public fixed sbyte type[128];
        [FieldOffset(464)] public int autoAcknowledge;
        [FieldOffset(480)] public int severity;

        internal static IVxSituation* Create(SituationData data)
        {
            var p = NativeMethods.Create<IVxSituation>(data);
            p->Load(data);
            return p;
        }

        private void Load(SituationData data)
        {
            isAckNeeded = (byte)(data.IsAckNeeded ? 1 : 0);
            shouldAudiblyNotify = (byte)(data.ShouldAudiblyNotify ? 1 : 0);
            shouldExpandBanner = (byte)(data.ShouldExpandBanner ? 1 : 0);
            shouldLog = (byte)(data.ShouldLog ? 1 : 0);
            shouldNotify = (byte)(data.ShouldNotify ? 1 : 0);
            shouldPopupBanner = (byte)(data.ShouldPopupBanner ? 1 : 0);
            autoAcknowledge = data.AutoAcknowledge;
            severity = data.Severity;
            fixed (sbyte* n = name, s = sourceDeviceId, t = type)
            {
                NativeMethods.Write(n, 128, data.Name);
                NativeMethods.Write(s, 64, data.SourceDeviceId);
                NativeMethods.Write(t, 128, data.Type);
            }
        }

        public IntPtr[] GetLinkedDataSources()
        {
            var data = NativeMethods.Owner<SituationData>(handle);
            var list = data.System.DataSources.FindAll(d => data.LinkedDataSourceIds.Contains(d.Id));
            return list.Select(x => (IntPtr)IVxDataSource.Create(x)).ToArray();
        }

        public IntPtr[] GetLinkedDevices()
        {
            var data = NativeMethods.Owner<SituationData>(handle);
            var list = data.System.Devices.FindAll(d => data.LinkedDeviceIds.Contains(d.Id));
            return list.Select(x => (IntPtr)IVxDevice.Create(x)).ToArray();
        }

        public int[] GetSnoozeIntervals()
        {
            return NativeMethods.Owner<SituationData>(handle).SnoozeIntervals.ToArray();
        }

        /// <summary>Changes the situation on the system; the change is read back into this struct.</summary>
        public VxResult Modify(Action<SituationData> change)
        {
            var data = NativeMethods.Owner<SituationData>(handle);
            change(data);
            Load(data);
            return VxResult.OK;
        }

        public void Delete()
        {
            fixed (IVxSituation* self = &this)
                NativeMethods.Release(self);
        }
    }

    [StructLayout(LayoutKind.Explicit, Pack = 4, Size = 16)]
    public unsafe struct VxKVObject
    {
        [FieldOffset(0)] public sbyte* key;
        [FieldOffset(8)] public sbyte* value;
    }

    [StructLayout(LayoutKind.Explicit, Size = 2024)]
    public unsafe struct IVxEvent
    {
        [FieldOffset(0)] public int handle;
        [FieldOffset(326)] public fixed sbyte ackTime[64];
        [FieldOffset(838)] public fixed sbyte generatorDeviceId[64];
        [FieldOffset(1158)] public fixed sbyte id[64];
        [FieldOffset(1222)] public fixed sbyte situationName[128];
        [FieldOffset(1350)] public fixed sbyte situationType[128];
        [FieldOffset(1542)] public fixed sbyte sourceDeviceId[64];
        [FieldOffset(1926)] public fixed sbyte time[64];
        [FieldOffset(2000)] public ushort severity;
        [FieldOffset(2004)] public int ackState;

        private struct Owner
        {
            public SystemData System;
            public EventData Event;
        }

        internal static IVxEvent* Create(SystemData system, EventData data)
        {
            var p = NativeMethods.Create<IVxEvent>(new Owner { System = system, Event = data });
            var situation = system.Situations.Find(s => s.Type == data.SituationType);
            p->ackState = data.AckState;
            p->severity = (ushort)(situation?.Severity ?? 0);
            NativeMethods.Write(p->generatorDeviceId, 64, data.GeneratorDeviceId);
            NativeMethods.Write(p->id, 64, data.Id);
            NativeMethods.Write(p->situationName, 128, situation?.Name);
            NativeMethods.Write(p->situationType, 128, data.SituationType);
            NativeMethods.Write(p->sourceDeviceId, 64, data.SourceDeviceId);
            NativeMethods.Write(p->time, 64, data.Time);
            return p;
        }

        public List<KeyValuePair<string, string>> GetProperties()
        {
            return NativeMethods.Owner<Owner>(handle).Event.Properties.Select(x => new KeyValuePair<string, string>(x.Key, x.Value)).ToList();
        }

        /// <summary>Null when the system has no such device.</summary>
        public IVxDevice* GetDevice(string deviceId)
        {
            return IVxDevice.Find(NativeMethods.Owner<Owner>(handle).System, deviceId);
        }

        public IVxSituation* GetSituation()
        {
            var owner = NativeMethods.Owner<Owner>(handle);
            var situation = owner.System.Situations.Find(s => s.Type == owner.Event.SituationType);
            return situation == null ? null : IVxSituation.Create(situation);
        }

        public void Delete()
        {
            fixed (IVxEvent* self = &this)
                NativeMethods.Release(self);
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 140)]
    public unsafe struct VxInternalEvent
    {
        [FieldOffset(0)] public VxKVObject* properties;
        [FieldOffset(8)] public int type;
        [FieldOffset(12)] public int propertySize;
        [FieldOffset(16)] public fixed sbyte id[64];
        [FieldOffset(80)] public fixed sbyte systemId[60];
    }
}
