/*
 * Mutable holder for a new recording: the data source, an id and a name, a start time, a recording
 * type and framerate, int pre-record, post-record and maximum-time values, and an end event given
 * both as a string and as a ResourceRef. No constructor runs, so EndEventSource starts null and
 * must be assigned before its members are used. The ints start at 0 and the enums at their zero
 * values. The setters store values unchecked.
 */
using System;

namespace VxSdkNet
{
    public class NewRecording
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

        /// <summary>
        /// EndEvent and EndEventSource are set separately, and nothing here keeps them consistent
        /// with each other.
        /// </summary>
        private string _endEvent;
        public string EndEvent
        {
            get
            {
                return _endEvent;
            }
            set
            {
                _endEvent = value;
            }
        }

        private string _id;
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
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
        /// Any int is kept, including 0 and negative values.
        /// </summary>
        private int _maxRecordingTime;
        public int MaxRecordingTime
        {
            get
            {
                return _maxRecordingTime;
            }
            set
            {
                _maxRecordingTime = value;
            }
        }

        private int _postRecord;
        public int PostRecord
        {
            get
            {
                return _postRecord;
            }
            set
            {
                _postRecord = value;
            }
        }

        private int _preRecord;
        public int PreRecord
        {
            get
            {
                return _preRecord;
            }
            set
            {
                _preRecord = value;
            }
        }

        private Recording.RecordingFramerates _framerate;
        public Recording.RecordingFramerates Framerate
        {
            get
            {
                return _framerate;
            }
            set
            {
                _framerate = value;
            }
        }

        private Recording.RecordingTypes _recordingType;
        public Recording.RecordingTypes RecordingType
        {
            get
            {
                return _recordingType;
            }
            set
            {
                _recordingType = value;
            }
        }

        /// <summary>
        /// Unlike the lists and storage objects that other holders here create in their
        /// constructors, this reference is not created automatically.
        /// </summary>
        private ResourceRef _endEventSource;
        public ResourceRef EndEventSource
        {
            get
            {
                return _endEventSource;
            }
            set
            {
                _endEventSource = value;
            }
        }

        /// <summary>
        /// Stored with its DateTime Kind unchanged.
        /// </summary>
        private DateTime _startTime;
        public DateTime StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                _startTime = value;
            }
        }
    }
}
