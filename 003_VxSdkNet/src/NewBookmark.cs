/*
 * Mutable holder for the values of a new bookmark: identifying strings, a single point in time,
 * and a lock flag with its own start and end times. Every property is a plain get and set over its
 * backing field with no validation. Unset strings stay null and unset times stay
 * DateTime.MinValue.
 */
using System;
using System.Runtime.InteropServices;

namespace VxSdkNet
{
    public class NewBookmark
    {
        private string _dataSourceId;
        public string DataSourceId
        {
            get
            {
                return _dataSourceId;
            }
            set
            {
                _dataSourceId = value;
            }
        }

        private string _description;
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        private string _groupId;
        public string GroupId
        {
            get
            {
                return _groupId;
            }
            set
            {
                _groupId = value;
            }
        }

        private bool _isLocked;
        public bool IsLocked
        {
            // U1 asks marshaling to pass this bool as a single byte rather than the default
            // four-byte form.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _isLocked;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _isLocked = value;
            }
        }

        /// <summary>
        /// The setter takes any value; its order against LockStartTime is not enforced here, and it
        /// is kept even when IsLocked is false.
        /// </summary>
        private DateTime _lockEndTime;
        public DateTime LockEndTime
        {
            get
            {
                return _lockEndTime;
            }
            set
            {
                _lockEndTime = value;
            }
        }

        private DateTime _lockStartTime;
        public DateTime LockStartTime
        {
            get
            {
                return _lockStartTime;
            }
            set
            {
                _lockStartTime = value;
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
        /// Time is stored as given, including its DateTime Kind; no conversion between local time
        /// and UTC happens here.
        /// </summary>
        private DateTime _time;
        public DateTime Time
        {
            get
            {
                return _time;
            }
            set
            {
                _time = value;
            }
        }
    }
}
