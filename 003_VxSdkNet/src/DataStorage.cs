/*
 * Wraps a native data storage pointer and exposes its configuration, data sources, device
 * assignments, host device, limits and retentions. The list getters call their Get methods with
 * null as the only argument, and the other getters call underscore helpers. Dispose ends in
 * Cleanup.
 */
using System;
using System.Collections.Generic;
using VxSdk;

namespace VxSdkNet
{
    public partial class DataStorage : IDisposable
    {
        internal unsafe IVxDataStorage* _dataStorage;

        public unsafe DataStorage(IVxDataStorage* vxDataStorage)
        {
            _dataStorage = vxDataStorage;
        }

        /// <summary>
        /// The values number from zero, so Unknown is 0, NSM is 2 and Edge is 4.
        /// </summary>
        public enum DataStorageTypes
        {
            Unknown,
            DigitalSentry,
            NSM,
            EvroNorStorage,
            Edge
        }

        public Configuration.Storage Configuration
        {
            get
            {
                // The property has the same name as the Configuration namespace, and its type is
                // Configuration.Storage.
                return _GetStorageConfig();
            }
        }

        public List<DataSource> DataSources
        {
            get
            {
                // DataSources, DeviceAssignments and Retentions all pass null as the sole argument
                // instead of a filter dictionary, and each read repeats the query.
                return GetDataSources(null);
            }
        }

        public List<DeviceAssignment> DeviceAssignments
        {
            get
            {
                return GetDeviceAssignments(null);
            }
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

        public List<Retention> Retentions
        {
            get
            {
                return GetRetentions(null);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Cleanup runs regardless of disposing.
            Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
