/*
 * Holds one response of a rule: a situation type, a script, a flag marking the script as custom,
 * and the names of the source event fields the response uses. The constructor creates the
 * field-name list empty, so names can be added at once.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VxSdkNet
{
    public class RuleResponse
    {
        private bool _isCustomScript;
        public bool IsCustomScript
        {
            // U1 marshals the flag as one byte; it is false until set.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _isCustomScript;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _isCustomScript = value;
            }
        }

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

        /// <summary>
        /// Plain strings; duplicates and order are kept exactly as they were added.
        /// </summary>
        private List<string> _usedSourceEventFields;
        public List<string> UsedSourceEventFields
        {
            get
            {
                return _usedSourceEventFields;
            }
            set
            {
                _usedSourceEventFields = value;
            }
        }

        public RuleResponse()
        {
            _usedSourceEventFields = new List<string>();
        }
    }
}
