/*
 * Mutable holder for one schedule trigger: an action, an id, a time table id, event situation
 * types for the active and inactive states, event properties, a framerate, and int pre-trigger,
 * post-trigger and timeout values. The constructor creates only the event property list. Every
 * other member starts at its default until set.
 */
using System;
using System.Collections.Generic;

namespace VxSdkNet
{
    public class NewScheduleTrigger
    {
        /// <summary>
        /// Uses ScheduleTrigger.Actions, a separate enum from the Schedule.Actions used by
        /// NewSchedule.
        /// </summary>
        private ScheduleTrigger.Actions _action;
        public ScheduleTrigger.Actions Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
            }
        }

        private string _eventSituationType;
        public string EventSituationType
        {
            get
            {
                return _eventSituationType;
            }
            set
            {
                _eventSituationType = value;
            }
        }

        /// <summary>
        /// A list of pairs, so repeated keys are kept and their order is preserved.
        /// </summary>
        private List<KeyValuePair<string, string>> _eventProperties;
        public List<KeyValuePair<string, string>> EventProperties
        {
            get
            {
                return _eventProperties;
            }
            set
            {
                _eventProperties = value;
            }
        }

        /// <summary>
        /// Typed as Clip.RecordingFramerates, while NewRecording uses
        /// Recording.RecordingFramerates; these are different types, so moving a value between them
        /// needs an explicit conversion.
        /// </summary>
        private Clip.RecordingFramerates _framerate;
        public Clip.RecordingFramerates Framerate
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

        private string _inactiveEventSituationType;
        public string InactiveEventSituationType
        {
            get
            {
                return _inactiveEventSituationType;
            }
            set
            {
                _inactiveEventSituationType = value;
            }
        }

        /// <summary>
        /// PreTrigger, PostTrigger and Timeout accept any int, including 0 and negative values.
        /// </summary>
        private int _postTrigger;
        public int PostTrigger
        {
            get
            {
                return _postTrigger;
            }
            set
            {
                _postTrigger = value;
            }
        }

        private int _preTrigger;
        public int PreTrigger
        {
            get
            {
                return _preTrigger;
            }
            set
            {
                _preTrigger = value;
            }
        }

        private int _timeout;
        public int Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                _timeout = value;
            }
        }

        /// <summary>
        /// Holds only the id of a time table as a string, not a TimeTable object like those in
        /// NewRule's list.
        /// </summary>
        private string _timeTableId;
        public string TimeTableId
        {
            get
            {
                return _timeTableId;
            }
            set
            {
                _timeTableId = value;
            }
        }

        public NewScheduleTrigger()
        {
            _eventProperties = new List<KeyValuePair<string, string>>();
        }
    }
}
