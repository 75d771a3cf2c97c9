/*
 * Wraps a native device assignment pointer and links one data storage and one device with their
 * data sources. Each property calls a helper on every read, with GetDataSources given null.
 * Dispose runs Cleanup and then suppresses finalization.
 */
using System;
using System.Collections.Generic;
using VxSdk;

namespace VxSdkNet
{
    public partial class DeviceAssignment : IDisposable
    {
        internal unsafe IVxDeviceAssignment* _deviceAssignment;

        public unsafe DeviceAssignment(IVxDeviceAssignment* vxDeviceAssignment)
        {
            _deviceAssignment = vxDeviceAssignment;
        }

        public List<DataSource> DataSources
        {
            get
            {
                // Null is passed in place of a filter, and a new list comes back from each read.
                return GetDataSources(null);
            }
        }

        public DataStorage DataStorage
        {
            get
            {
                return _GetDataStorage();
            }
        }

        public Device Device
        {
            get
            {
                return _GetDevice();
            }
        }

        public ResourceLimits Limits
        {
            get
            {
                return _GetLimits();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Cleanup runs whether disposing is true or false.
            Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
