using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    /// <summary>
    /// Represents a monitor wall in a system.
    /// Monitor walls are configurable surfaces made up of different layouts whose cells can be filled with monitors.
    /// </summary>
    public unsafe partial class MonitorWall : IDisposable
    {
        /// <summary>
        /// Native pointer wrapped by this object; every property reads through it, so it must stay
        /// valid until the object is disposed.
        /// </summary>
        internal VxSdk.IVxMonitorWall* _monitorWall;

        /// <summary>
        /// Initializes a new instance of the <see cref="MonitorWall" /> class.
        /// </summary>
        /// <param name="vxMonitorWall">The native monitor wall.</param>
        public MonitorWall(VxSdk.IVxMonitorWall* vxMonitorWall)
        {
            // The pointer is stored as given and not checked, so a null pointer only fails when a
            // property is first read.
            _monitorWall = vxMonitorWall;
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        public string Id
        {
            get { return VxMarshal.ConvertString(_monitorWall->id); }
        }

        /// <summary>
        /// Gets the system resource limits.
        /// </summary>
        public ResourceLimits Limits
        {
            get { return _GetLimits(); }
        }

        /// <summary>
        /// Gets the list of monitors.
        /// </summary>
        public List<Monitor> Monitors
        {
            // Passing null reads the monitors without any filter, and each read builds a new list.
            get { return GetMonitors(null); }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get { return VxMarshal.ConvertString(_monitorWall->name); }
        }

        /// <summary>
        /// Releases the native monitor wall.
        /// </summary>
        /// <param name="disposing">Whether the call comes from <see cref="Dispose()" />.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // The disposing flag is ignored, so the native wall is released the same way on every
            // call.
            ReleaseNative();
        }

        /// <summary>
        /// Releases the native monitor wall.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose releases the native memory itself, so no finalizer needs to run for this
            // object.
            GC.SuppressFinalize(this);
        }
    }
}
