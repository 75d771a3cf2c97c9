/*
 * Identifies a resource by an id string and a kind drawn from a fixed set of numbered kinds, both
 * settable after the empty constructor runs.
 */
using System;

namespace VxSdkNet
{
    public class ResourceRef
    {
        /// <summary>
        /// Numbers are explicit and Unknown is 0, so a new ResourceRef, whose type field starts at
        /// 0, reads as Unknown until Type is set.
        /// </summary>
        public enum ResourceType
        {
            Unknown = 0,
            DataSource = 1,
            Device = 2,
            User = 3,
            Drawing = 4,
            DataStorage = 5,
            Tag = 6
        }

        #region Fields

        private string id;
        private ResourceType type;

        #endregion

        #region Constructors

        public ResourceRef() { }

        #endregion

        #region Properties

        // Resource id property
        public string Id
        {
            get => id;
            set => id = value;
        }

        // Resource type property
        public ResourceType Type
        {
            get => type;
            set => type = value;
        }

        #endregion
    }
}
