/*
 * Declares the filter types as an enum nested in an otherwise empty class, so callers name them as
 * Filters.Value members. Every member carries an explicit number, running from 0 to 79 with no
 * gaps, so each value is fixed by its number rather than by its position in the list. A new type
 * should take the next free number instead of renumbering existing ones.
 */
using System;
using VxSdk;
using VxSdkNet;

namespace VxSdkNet
{
    public class Filters
    {
        /// <summary>
        /// Filter types.
        /// </summary>
        public enum Value
        {
            /// <summary>
            /// None is 0, so it is the value a Filters.Value field holds before anything is
            /// assigned to it.
            /// </summary>
            None = 0,
            Count = 1,
            DataSourceId = 2,
            SearchStartTime = 3,
            SearchEndTime = 4,
            Name = 5,
            Id = 6,
            Start = 7,
            Type = 8,
            SituationType = 9,
            Unassigned = 10,
            DataSourceNumber = 11,
            Description = 12,
            ModifiedSince = 13,
            Time = 14,
            EndTime = 15,
            /// <summary>
            /// StartTime (16) and EndTime (15) are separate members from Start (7) and
            /// SearchStartTime (3), each with its own number.
            /// </summary>
            StartTime = 16,
            Event = 17,
            Framerate = 18,
            ClientType = 19,
            Owned = 20,
            Owner = 21,
            Username = 22,
            AllTags = 23,
            Capturing = 24,
            Ip = 25,
            Number = 26,
            Recording = 27,
            State = 28,
            Commissioned = 29,
            Model = 30,
            Serial = 31,
            Vendor = 32,
            Version = 33,
            AckState = 34,
            AckUser = 35,
            GeneratorDeviceId = 36,
            Notifies = 37,
            Severity = 38,
            SourceDeviceId = 39,
            SourceUserName = 40,
            PercentComplete = 41,
            Size = 42,
            Status = 43,
            ResourceId = 44,
            Internal = 45,
            AudibleNotify = 46,
            Log = 47,
            Notify = 48,
            ResourceType = 49,
            Linked = 50,
            AllPrivateTags = 51,
            ManualRecording = 52,
            FirstName = 53,
            LastName = 54,
            HasProperty = 55,
            HasStatus = 56,
            DataSourceAllTags = 57,
            DataSourceAllPrivateTags = 58,
            DataSourceName = 59,
            ServicePropertyId = 60,
            ImageType = 61,
            AdvancedQuery = 62,
            TagsAll = 63,
            Enabled = 64,
            Initiated = 65,
            DataStorageId = 66,
            Trashed = 67,
            DataSourceType = 68,
            DeviceId = 69,
            DriverType = 70,
            Encoding = 71,
            Folder = 72,
            GroupId = 73,
            HasFolderTags = 74,
            LayerName = 75,
            LicenseRequired = 76,
            Locked = 77,
            ParentId = 78,
            /// <summary>
            /// Provider holds the highest number, 79, so any added member goes after it.
            /// </summary>
            Provider = 79
        }
    }
}
