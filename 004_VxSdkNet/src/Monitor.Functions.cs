/*
 * Reads a monitor's layouts, host device and cells from its native pointer. `ReleaseNative`
 * deletes that object, so it must come last.
 */
using System.Collections.Generic;
using System.Linq;

namespace VxSdkNet
{
    /// <summary>
    /// The members of Monitor that go to the native monitor.
    /// </summary>
    public partial class Monitor
    {
        private unsafe List<Layouts> _GetAvailableLayouts()
        {
            // Native layout values are cast directly onto the `Layouts` enum.
            return _monitor->GetAvailableLayouts().Select(x => (Layouts)x).ToList();
        }

        private unsafe Device _GetHostDevice()
        {
            var device = _monitor->GetHostDevice();
            // A monitor with no host device gives null.
            return device == null ? null : new Device(device);
        }

        private unsafe List<MonitorCell> _GetMonitorCells()
        {
            // Each cell pointer gets a new `MonitorCell` wrapper.
            return _monitor->GetMonitorCells().Select(p => new MonitorCell((VxSdk.IVxMonitorCell*)p)).ToList();
        }

        private unsafe void ReleaseNative()
        {
            if (_monitor != null)
                _monitor->Delete();
            // Nulling the pointer makes a repeated release a no-op.
            _monitor = null;
        }
    }
}
