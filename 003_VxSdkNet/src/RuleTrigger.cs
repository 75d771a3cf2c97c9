/*
 * Holds one rule trigger: a situation type and a list of ResourceRef entries, which the
 * constructor creates empty so references can be added at once.
 */
using System.Collections.Generic;

namespace VxSdkNet
{
    public class RuleTrigger
    {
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
        /// The setter replaces the list reference, and null is accepted.
        /// </summary>
        private List<ResourceRef> _resourceRefs;
        public List<ResourceRef> ResourceRefs
        {
            get
            {
                return _resourceRefs;
            }
            set
            {
                _resourceRefs = value;
            }
        }

        public RuleTrigger()
        {
            _resourceRefs = new List<ResourceRef>();
        }
    }
}
