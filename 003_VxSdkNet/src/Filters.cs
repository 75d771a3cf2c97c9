/*
 * Lists the filter keys as one enum nested in an otherwise empty class. The class has no state or
 * behaviour of its own: its constructor does nothing. All the meaning lies in the enum's member
 * names and their implicit numbers, which count up from 0 in declaration order, so the position of
 * each member fixes its numeric value.
 */
using System;
using System.Text;

namespace VxSdkNet
{
    public class Filters
    {
        public Filters()
        {
        }

        /// <summary>
        /// None is 0, Count 1 and DataSourceId 2. Inserting or reordering a member shifts the
        /// number of every member after it, so any code that stores or casts these as integers
        /// would then see different keys.
        /// </summary>
        public enum Value
        {
            /// <summary>
            /// Zero, and thus the default of an uninitialised Value field.
            /// </summary>
            None,
            Count,
            DataSourceId,
            SearchStartTime,
            SearchEndTime,
            Name,
            Id,
            Start,
            Type,
            SituationType,
            Unassigned,
            DataSourceNumber,
            Description,
            ModifiedSince,
            Time,
            EndTime,
            StartTime,
            Event,
            Framerate,
            ClientType,
            Owned,
            Owner,
            Username,
            AllTags,
            Capturing,
            Ip,
            Number,
            Recording,
            State,
            Commissioned,
            Model,
            Serial,
            Vendor,
            Version,
            AckState,
            AckUser,
            GeneratorDeviceId,
            Notifies,
            Severity,
            SourceDeviceId,
            SourceUserName,
            PercentComplete,
            Size,
            Status,
            ResourceId,
            Internal,
            AudibleNotify,
            Log,
            Notify,
            ResourceType,
            Linked,
            AllPrivateTags,
            ManualRecording,
            FirstName,
            LastName,
            HasProperty,
            HasStatus,
            DataSourceAllTags,
            DataSourceAllPrivateTags,
            DataSourceName,
            ServicePropertyId,
            ImageType,
            AdvancedQuery,
            TagsAll,
            Enabled,
            Initiated,
            DataStorageId,
            Trashed,
            DataSourceType,
            DeviceId,
            DriverType,
            Encoding,
            Folder,
            GroupId,
            HasFolderTags,
            LayerName,
            LicenseRequired,
            Locked,
            ParentId,
            Provider,
            RecordType,
            FileName,
            Discovered,
        }
    }
}
