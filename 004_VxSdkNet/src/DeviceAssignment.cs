/*
 * Wraps a native device assignment pointer. Id and VolumeGroupId are read as strings straight from
 * the native record at byte offsets 4 and 68. The linked data storage, device, data sources and
 * limits come from getter methods of the partial class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using VxSdk;

namespace VxSdkNet
{
    // ------ Supporting Class ------ //
    public partial class DeviceAssignment : IDisposable
    {
        internal unsafe IVxDeviceAssignment* _deviceAssignment;
        public unsafe DeviceAssignment(IVxDeviceAssignment* vxDeviceAssignment)
        {
            _deviceAssignment = vxDeviceAssignment;
        }

        public List<DataSource> DataSources
        {
            get { return GetDataSources(null); }
        }

        public DataStorage DataStorage
        {
            get { return _GetDataStorage(); }
        }

        public Device Device
        {
            get { return _GetDevice(); }
        }

        public unsafe string Id
        {
            get { return Utils.ConvertToString((sbyte*)((byte*)_deviceAssignment + 4)); }
        }

        public ResourceLimits Limits
        {
            get { return _GetLimits(); }
        }

        public unsafe string VolumeGroupId
        {
            // Starts 64 bytes after Id, so Id spans 64 bytes. Both strings are converted on every
            // access, not at construction.
            get { return Utils.ConvertToString((sbyte*)((byte*)_deviceAssignment + 68)); }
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
