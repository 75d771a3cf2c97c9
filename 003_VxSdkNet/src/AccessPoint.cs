/*
 * Wraps a native access point interface pointer in a managed object. The host device, limits and
 * linked relations are read through getters that call a helper on every read and store nothing
 * themselves. Release follows the usual dispose pattern, which ends in Cleanup.
 */
using System;
using System.Collections.Generic;
using VxSdk;

namespace VxSdkNet
{
    public partial class AccessPoint : IDisposable
    {
        /// <summary>
        /// The constructor keeps this raw pointer exactly as it was passed and does no null check.
        /// </summary>
        internal unsafe IVxAccessPoint* _accessPoint;

        public unsafe AccessPoint(IVxAccessPoint* vxAccessPoint)
        {
            _accessPoint = vxAccessPoint;
        }

        /// <summary>
        /// The members number from zero, so Unknown is 0 and is also the default for an unset
        /// field, while Door is 1 and Gate is 3.
        /// </summary>
        public enum AccessPointType
        {
            Unknown,
            Door,
            DoorWithReader,
            Gate
        }

        public enum AccessStatus
        {
            Unknown,
            Closed,
            Faulted,
            Forced,
            Locked,
            Opened,
            Propped,
            Unlocked
        }

        public enum DeviceStates
        {
            Unknown,
            Offline,
            Online
        }

        public Device HostDevice
        {
            get
            {
                return _GetHostDevice();
            }
        }

        public ResourceLimits Limits
        {
            get
            {
                return _GetLimits();
            }
        }

        /// <summary>
        /// Gets the linked relations.
        /// </summary>
        /// <value>The linked relations.</value>
        public List<ResourceRel> LinkedRelations
        {
            get
            {
                // Each read builds a new one-entry filter that maps Linked to the string "true",
                // so every access queries GetRelations again.
                return GetRelations(new Dictionary<Filters.Value, string> { { Filters.Value.Linked, "true" } });
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Cleanup runs whatever the disposing flag is.
            Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
