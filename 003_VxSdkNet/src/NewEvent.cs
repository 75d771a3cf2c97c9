/*
 * Mutable holder for a new event: the ids of a generating device and a source device, an event id,
 * a situation type, a time and a list of string key/value properties. The constructor creates an
 * empty property list, so properties can be added at once. All other fields keep their defaults
 * until set.
 */
using System;
using System.Collections.Generic;

namespace VxSdkNet
{
    public class NewEvent
    {
        private string _generatorDeviceId;
        public string GeneratorDeviceId
        {
            get
            {
                return _generatorDeviceId;
            }
            set
            {
                _generatorDeviceId = value;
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

        /// <summary>
        /// A list of pairs rather than a dictionary, so the same key may appear more than once and
        /// insertion order is kept.
        /// </summary>
        private List<KeyValuePair<string, string>> _properties;
        public List<KeyValuePair<string, string>> Properties
        {
            get
            {
                return _properties;
            }
            set
            {
                _properties = value;
            }
        }

        private string _situationType;
        public string SituationType
        {
            get
            {
                return _situationType;
            }
            set
            {
                _situationType = value;
            }
        }

        private string _sourceDeviceId;
        public string SourceDeviceId
        {
            get
            {
                return _sourceDeviceId;
            }
            set
            {
                _sourceDeviceId = value;
            }
        }

        /// <summary>
        /// Stored as given, with no conversion between local time and UTC.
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

        public NewEvent()
        {
            _properties = new List<KeyValuePair<string, string>>();
        }
    }
}
