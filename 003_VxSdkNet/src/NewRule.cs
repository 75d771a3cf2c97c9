/*
 * Mutable holder for a new rule: an enabled flag, a name, a script string, and lists of responses,
 * triggers and time tables. The constructor creates the three lists empty, so triggers and
 * responses can be added straight away. The setters can still replace the lists or set them to
 * null. Each RuleTrigger and RuleResponse in turn starts with its own empty list.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VxSdkNet
{
    public class NewRule
    {
        private bool _isEnabled;
        public bool IsEnabled
        {
            // U1 marshals the flag as one byte; it is false until set.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _isEnabled;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _isEnabled = value;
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

        private List<RuleResponse> _ruleResponses;
        public List<RuleResponse> RuleResponses
        {
            get
            {
                return _ruleResponses;
            }
            set
            {
                _ruleResponses = value;
            }
        }

        private List<RuleTrigger> _ruleTriggers;
        public List<RuleTrigger> RuleTriggers
        {
            get
            {
                return _ruleTriggers;
            }
            set
            {
                _ruleTriggers = value;
            }
        }

        /// <summary>
        /// This rule-level script is stored separately from the Script on each RuleResponse; this
        /// class does not combine them.
        /// </summary>
        private string _script;
        public string Script
        {
            get
            {
                return _script;
            }
            set
            {
                _script = value;
            }
        }

        private List<TimeTable> _timeTables;
        public List<TimeTable> TimeTables
        {
            get
            {
                return _timeTables;
            }
            set
            {
                _timeTables = value;
            }
        }

        public NewRule()
        {
            _ruleResponses = new List<RuleResponse>();
            _ruleTriggers = new List<RuleTrigger>();
            _timeTables = new List<TimeTable>();
        }
    }
}
