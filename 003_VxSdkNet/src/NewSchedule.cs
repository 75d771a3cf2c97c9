/*
 * Mutable holder for a new schedule: an action, an id and a name, a flag for using all data
 * sources, and a list of NewScheduleTrigger entries. The constructor creates the trigger list
 * empty, and the other fields keep their defaults until set.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VxSdkNet
{
    public class NewSchedule
    {
        /// <summary>
        /// Action starts at the zero value of Schedule.Actions.
        /// </summary>
        private Schedule.Actions _action;
        public Schedule.Actions Action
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

        private List<NewScheduleTrigger> _scheduleTriggers;
        public List<NewScheduleTrigger> ScheduleTriggers
        {
            get
            {
                return _scheduleTriggers;
            }
            set
            {
                _scheduleTriggers = value;
            }
        }

        private bool _useAllDataSources;
        public bool UseAllDataSources
        {
            // U1 marshals the flag as one byte; it is false until set.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _useAllDataSources;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _useAllDataSources = value;
            }
        }

        public NewSchedule()
        {
            _scheduleTriggers = new List<NewScheduleTrigger>();
        }
    }
}
