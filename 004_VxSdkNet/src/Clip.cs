/*
 * Plain data holders for clip requests, device assignments and resource references. NewClip and
 * NewDeviceAssignment are filled in by managed callers. ResourceRef and Retention can also be
 * built from native VxSdk structures; they copy the values into managed properties at construction
 * and keep no native pointer afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using VxSdk;

namespace VxSdkNet
{
    public class NewClip
    {
        public string DataSourceId { get; set; }
        public string DataStorageId { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime StartTime { get; set; }
    }

    public class NewDeviceAssignment
    {
        /// <summary>
        /// Starts as an empty list so callers can Add ids straight away. The setter replaces the
        /// whole list and accepts null.
        /// </summary>
        private List<string> _dataSourceIds = new List<String>();

        public List<string> DataSourceIds
        {
            get { return _dataSourceIds; }
            set { _dataSourceIds = value; }
        }

        public string DeviceId { get; set; }
        public string VolumeGroupId { get; set; }
    }

    public class ResourceRef
    {
        public enum ResourceType
        {
            Unknown = 0,
            DataSource = 1,
            Device = 2,
            User = 3,
            Drawing = 4,
            DataStorage = 5,
            Tag = 6
        }

        /// <summary>
        /// Reads the native id and type once. The type number is cast straight to ResourceType
        /// without a range check, so a native value outside 0 to 6 becomes an unnamed enum value
        /// instead of raising an error.
        /// </summary>
        public unsafe ResourceRef(VxResourceRef* vxResourceRef)
        {
            Id = Utils.ConvertCppString(vxResourceRef->id);
            Type = (ResourceType) vxResourceRef->type;
        }

        public ResourceRef()
        {
        }

        public string Id { get; set; }
        public ResourceType Type { get; set; }
    }

    public class Retention
    {
        public unsafe Retention(VxRetention* vxRetention)
        {
            OldestRecording = Utils.ConvertCppDateTime(vxRetention->oldestRecording);
            // Passes the address of the resource struct embedded in the native retention. The
            // ResourceRef constructor reads it immediately and keeps no pointer to it.
            Resource = new ResourceRef(&vxRetention->resource);
        }

        public Retention()
        {
        }

        public DateTime OldestRecording { get; set; }
        public ResourceRef Resource { get; set; }
    }
}
