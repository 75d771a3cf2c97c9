// Stand-in for the EvroNor system behind the native SDK, written for this project: the system's
// state, read from EvroNorSystem.xml beside this assembly and changed in memory by the calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace VxSdk
{
    [XmlRoot("EvroNorSystem")]
    public class SystemData
    {
        [XmlAttribute] public string Host;
        [XmlAttribute] public int Port;
        [XmlElement("User")] public List<UserData> Users = new List<UserData>();
        [XmlElement("DataSource")] public List<DataSourceData> DataSources = new List<DataSourceData>();
        [XmlElement("Device")] public List<DeviceData> Devices = new List<DeviceData>();
        [XmlElement("Situation")] public List<SituationData> Situations = new List<SituationData>();
        [XmlElement("Monitor")] public List<MonitorData> Monitors = new List<MonitorData>();
        [XmlElement("Bookmark")] public List<BookmarkData> Bookmarks = new List<BookmarkData>();
        [XmlElement("Event")] public List<EventData> Events = new List<EventData>();

        /// <summary>Each subscriber's callback and the situation types it asked for.</summary>
        [XmlIgnore] public List<KeyValuePair<IntPtr, List<string>>> Subscribers = new List<KeyValuePair<IntPtr, List<string>>>();

        // CodeBase, not Location: a shadow-copied assembly still finds the file beside the original.
        public static string ShippedFile => Path.Combine(Path.GetDirectoryName(new Uri(typeof(SystemData).Assembly.CodeBase).LocalPath), "EvroNorSystem.xml");

        public static SystemData Load(string file)
        {
            SystemData data;
            using (var reader = File.OpenRead(file))
                data = (SystemData)new XmlSerializer(typeof(SystemData)).Deserialize(reader);
            data.DataSources.ForEach(x => x.System = data);
            data.Situations.ForEach(x => x.System = data);
            data.Monitors.ForEach(x => x.System = data);
            return data;
        }
    }

    public class UserData
    {
        [XmlAttribute] public string Name;
        [XmlAttribute] public string Password;
    }

    public class DataSourceData
    {
        [XmlAttribute] public string Id;
        [XmlAttribute] public string Name;
        [XmlAttribute] public int Number;
        [XmlAttribute] public string Type;
        [XmlElement("DataInterface")] public List<DataInterfaceData> DataInterfaces = new List<DataInterfaceData>();
        [XmlElement("Preset")] public List<PtzItemData> Presets = new List<PtzItemData>();
        [XmlElement("Pattern")] public List<PtzItemData> Patterns = new List<PtzItemData>();
        /// <summary>The preset or pattern the camera last moved to.</summary>
        [XmlAttribute] public string PtzPosition;
        [XmlAttribute] public string HostDeviceId;
        [XmlAttribute] public bool CanPixelSearch;
        [XmlIgnore] public SystemData System;
        public bool IsPtz => Presets.Count > 0 || Patterns.Count > 0;
    }

    public class DataInterfaceData
    {
        [XmlAttribute] public string Id;
        /// <summary>A name of DataInterface.StreamProtocols, for example RtspRtp.</summary>
        [XmlAttribute] public string Protocol;
        [XmlAttribute] public bool SupportsMulticast;
        [XmlAttribute] public string DataEndpoint;
    }

    public class PtzItemData
    {
        [XmlAttribute] public string Id;
        [XmlAttribute] public string Name;
    }

    public class DeviceData
    {
        [XmlAttribute] public string Id;
        [XmlAttribute] public string Name;
        [XmlAttribute] public string Ip;
        [XmlAttribute] public string Type;
        [XmlAttribute] public int Port;
        [XmlAttribute] public string Model;
        [XmlAttribute] public string Version;
    }

    public class SituationData
    {
        [XmlAttribute] public string Type;
        [XmlAttribute] public string Name;
        [XmlAttribute] public string SourceDeviceId = "";
        [XmlAttribute] public bool IsAckNeeded;
        [XmlAttribute] public bool ShouldAudiblyNotify;
        [XmlAttribute] public bool ShouldExpandBanner;
        [XmlAttribute] public bool ShouldLog;
        [XmlAttribute] public bool ShouldNotify;
        [XmlAttribute] public bool ShouldPopupBanner;
        [XmlAttribute] public int AutoAcknowledge;
        [XmlAttribute] public int Severity;
        [XmlElement("SnoozeInterval")] public List<int> SnoozeIntervals = new List<int>();
        [XmlElement("LinkedDataSource")] public List<string> LinkedDataSourceIds = new List<string>();
        [XmlElement("LinkedDevice")] public List<string> LinkedDeviceIds = new List<string>();
        [XmlIgnore] public SystemData System;
    }

    public class MonitorData
    {
        [XmlAttribute] public string Id;
        [XmlAttribute] public string Name;
        [XmlAttribute] public int Number;
        /// <summary>The number of a Monitor.Layouts value.</summary>
        [XmlAttribute] public int Layout;
        [XmlAttribute] public string HostDeviceId;
        [XmlIgnore] public SystemData System;
        [XmlElement("Cell")] public List<CellData> Cells = new List<CellData>();
    }

    public class CellData
    {
        /// <summary>One-based, as the SDK numbers cells.</summary>
        [XmlAttribute] public int Index;
        [XmlAttribute] public string DataSourceId = "";
        /// <summary>Empty while the cell shows live video, else the time it plays from.</summary>
        [XmlAttribute] public string Time = "";
    }

    public class BookmarkData
    {
        [XmlAttribute] public string Id;
        [XmlAttribute] public string DataSourceId;
        [XmlAttribute] public string Description;
        [XmlAttribute] public string Time;
    }

    public class EventData
    {
        [XmlAttribute] public string Id;
        [XmlAttribute] public string SituationType;
        [XmlAttribute] public string SourceDeviceId;
        [XmlAttribute] public string GeneratorDeviceId;
        [XmlAttribute] public string Time;
        [XmlAttribute] public int AckState;
        [XmlElement("Property")] public List<PropertyData> Properties = new List<PropertyData>();
    }

    public class PropertyData
    {
        [XmlAttribute] public string Key;
        [XmlAttribute] public string Value;
    }
}
