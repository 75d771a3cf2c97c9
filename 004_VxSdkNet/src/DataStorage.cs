/*
 * Wraps a native data storage record held by pointer. Id, Name, IsFailover and Type are read
 * straight from fixed byte offsets in that record. Configuration, data sources, device
 * assignments, host device, limits and retentions come from getter methods of the partial class.
 * Nothing is copied when the wrapper is built, so the offset reads touch native memory at call
 * time and the pointer must stay valid until Dispose calls ReleaseNative.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using VxSdk;

namespace VxSdkNet
{
    // ------ Supporting Class ------ //
    public partial class DataStorage : IDisposable
    {
        /// <summary>
        /// The numbers match the int that Type reads at offset 136. An int outside 0–4 still casts,
        /// giving an unnamed value rather than Unknown.
        /// </summary>
        public enum DataStorageTypes
        {
            Unknown = 0,
            DigitalSentry = 1,
            NSM = 2,
            EvroNorStorage = 3,
            Edge = 4
        }

        internal unsafe IVxDataStorage* _dataStorage;

        public unsafe DataStorage(IVxDataStorage* vxDataStorage)
        {
            _dataStorage = vxDataStorage;
        }

        public Configuration.Storage Configuration
        {
            get { return _GetStorageConfig(); }
        }

        public List<DataSource> DataSources
        {
            // Each access calls GetDataSources(null) again and nothing is cached, so keep a local
            // copy instead of reading the property repeatedly.
            get { return GetDataSources(null); }
        }

        public List<DeviceAssignment> DeviceAssignments
        {
            get { return GetDeviceAssignments(null); }
        }

        public Device HostDevice
        {
            get { return _GetHostDevice(); }
        }

        public unsafe string Id
        {
            get
            {
                // The 64-byte id starts at offset 4; the failover flag takes the single byte at 68
                // and Name follows at 69.
                return Utils.ConvertToString((sbyte*)((byte*)_dataStorage + 4));
            }
        }

        public unsafe bool IsFailover
        {
            get
            {
                Refresh();
                // Refresh runs first so the flag at offset 68 reflects the current native value,
                // not the state from when this wrapper was made.
                return *((byte*)_dataStorage + 68) != 0;
            }
        }

        public ResourceLimits Limits
        {
            get
            {
                return _GetLimits();
            }
        }

        public unsafe string Name
        {
            get
            {
                return Utils.ConvertToString((sbyte*)((byte*)_dataStorage + 69));
            }
        }

        public List<Retention> Retentions
        {
            get { return GetRetentions(null); }
        }

        public unsafe DataStorageTypes Type
        {
            get
            {
                // Reads four bytes at 136 as an int, which leaves 67 bytes for Name, starting at
                // 69.
                return (DataStorageTypes)(*(int*)((byte*)_dataStorage + 136));
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            ReleaseNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
