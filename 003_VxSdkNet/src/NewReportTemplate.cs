/*
 * Mutable holder for a report template. It holds the report's type, language, output format string
 * and name; the fields and filters to include; a duration, an end time and a line counting
 * interval; recurrence days with a recurrence time; and a network storage location. The
 * constructor creates the three lists and the storage location, so callers can add to them
 * directly, while scalar fields keep their defaults. The two nested enums give each report type
 * and language a fixed integer code, with 0 meaning Unknown.
 */
using System;
using System.Collections.Generic;

namespace VxSdkNet
{
    public class NewReportTemplate
    {
        /// <summary>
        /// Unknown = 0 is also the value of a Type field that has not been set.
        /// </summary>
        public enum ReportType
        {
            Unknown = 0,
            Camera = 1,
            CameraRoleAccess = 2,
            Device = 3,
            Event = 4,
            LineCount = 5,
            RecordingGap = 6,
            Role = 7,
            Storage = 8,
            SystemStatus = 9,
            User = 10,
            UserAction = 11,
        }

        /// <summary>
        /// English is 6, not 0, so a new template's Language is Unknown until it is set.
        /// </summary>
        public enum VxLanguage
        {
            Unknown = 0,
            Arabic = 1,
            Bulgarian = 2,
            Chinese = 3,
            Croatian = 4,
            Czech = 5,
            English = 6,
            French = 7,
            German = 8,
            Hungarian = 9,
            Italian = 10,
            Japanese = 11,
            Korean = 12,
            Polish = 13,
            Portuguese = 14,
            Romanian = 15,
            Russian = 16,
            Spanish = 17,
            Turkish = 18,
        }

        /// <summary>
        /// Duration is a plain int stored next to EndTime; no relation between the two is computed
        /// here.
        /// </summary>
        private int _duration;
        public int Duration
        {
            get
            {
                return _duration;
            }
            set
            {
                _duration = value;
            }
        }

        private DateTime _endTime;
        public DateTime EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                _endTime = value;
            }
        }

        private List<ReportField> _fields;
        public List<ReportField> Fields
        {
            get
            {
                return _fields;
            }
            set
            {
                _fields = value;
            }
        }

        private List<ReportFilter> _filters;
        public List<ReportFilter> Filters
        {
            get
            {
                return _filters;
            }
            set
            {
                _filters = value;
            }
        }

        /// <summary>
        /// Format is free text here, unlike the Export.Formats enum used by NewExport.
        /// </summary>
        private string _format;
        public string Format
        {
            get
            {
                return _format;
            }
            set
            {
                _format = value;
            }
        }

        /// <summary>
        /// Reuses LineCountingRequest.TimeInterval, starting at its zero value.
        /// </summary>
        private LineCountingRequest.TimeInterval _interval;
        public LineCountingRequest.TimeInterval Interval
        {
            get
            {
                return _interval;
            }
            set
            {
                _interval = value;
            }
        }

        private VxLanguage _language;
        public VxLanguage Language
        {
            get
            {
                return _language;
            }
            set
            {
                _language = value;
            }
        }

        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Uses TimeRange.DayOfWeek, where Monday is 1 and Sunday is 7, not System.DayOfWeek, where
        /// Sunday is 0. Casting TimeRange Sunday (7) to System.DayOfWeek gives 7, which is no
        /// defined day. Duplicate days are not removed.
        /// </summary>
        private List<TimeRange.DayOfWeek> _recurrence;
        public List<TimeRange.DayOfWeek> Recurrence
        {
            get
            {
                return _recurrence;
            }
            set
            {
                _recurrence = value;
            }
        }

        /// <summary>
        /// A full DateTime is stored as given, with its date part kept as well.
        /// </summary>
        private DateTime _recurrenceTime;
        public DateTime RecurrenceTime
        {
            get
            {
                return _recurrenceTime;
            }
            set
            {
                _recurrenceTime = value;
            }
        }

        private NetworkStorageInfo _storageLocation;
        public NetworkStorageInfo StorageLocation
        {
            get
            {
                return _storageLocation;
            }
            set
            {
                _storageLocation = value;
            }
        }

        private ReportType _type;
        public ReportType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// Lists start empty rather than null, and StorageLocation is a fresh object that can be
        /// filled in place.
        /// </summary>
        public NewReportTemplate()
        {
            _fields = new List<ReportField>();
            _filters = new List<ReportFilter>();
            _recurrence = new List<TimeRange.DayOfWeek>();
            _storageLocation = new NetworkStorageInfo();
        }
    }
}
