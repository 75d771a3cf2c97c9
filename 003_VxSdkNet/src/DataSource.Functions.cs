/*
 * Exposes the native data source's fields and linked objects as managed values. Each member reads
 * through the `_dataSource` pointer and converts what it gets: fixed byte buffers become strings,
 * byte flags become bools, native enum values become managed enums, and pointers are wrapped in
 * new managed objects. `Cleanup` releases the native object, and no other member here may run
 * after it because they all dereference `_dataSource`.
 */
using System.Collections.Generic;
using System.Linq;
using VxSdk;

namespace VxSdkNet
{
    /// <summary>
    /// The members of DataSource that read the native data source.
    /// </summary>
    public partial class DataSource
    {
        public unsafe string Id
        {
            // The id lives in a fixed-size unsigned buffer inside the native struct, so it is
            // decoded into a new string on every read.
            get { return Strings.FromUnsignedFixedBuffer(_dataSource->id); }
        }

        public unsafe string Name
        {
            get { return Strings.FromUnsignedFixedBuffer(_dataSource->name); }
        }

        public unsafe int Number
        {
            get { return _dataSource->number; }
        }

        private unsafe List<AnalyticCapability> _GetAnalyticCapabilities()
        {
            // Each native value is cast one-to-one onto the managed enum, and the result is a new
            // list in native order.
            return _dataSource->GetAnalyticCapabilities().Select(x => (AnalyticCapability)x).ToList();
        }

        private unsafe List<AnalyticBehaviorType> _GetAvailableAnalyticBehaviorTypes()
        {
            return _dataSource->GetAnalyticBehaviorTypes().Select(x => (AnalyticBehaviorType)x).ToList();
        }

        private unsafe bool _CanPixelSearch()
        {
            // The native flag is a number, so any nonzero value counts as true.
            return _dataSource->canPixelSearch != 0;
        }

        private unsafe bool _CanPtz()
        {
            return _dataSource->isPtz != 0;
        }

        private unsafe List<DataInterface> _GetDataInterfaces()
        {
            // Each returned pointer gets its own new `DataInterface` wrapper, so calling this
            // twice gives two sets of wrappers over the same native interfaces.
            return _dataSource->GetDataInterfaces().Select(p => new DataInterface((VxSdk.IVxDataInterface*)p)).ToList();
        }

        private unsafe Device _GetHostDevice()
        {
            var device = _dataSource->GetHostDevice();
            // When the source has no host device, this returns null rather than a wrapper around a
            // null pointer.
            return device == null ? null : new Device(device);
        }

        private unsafe PtzController _GetPtzController()
        {
            var controller = _dataSource->GetPtzController();
            // A source without PTZ support yields a null native controller, so callers get null
            // and must check for it before triggering presets or patterns.
            return controller == null ? null : new PtzController(controller);
        }

        private unsafe string _GetRtspEndpoint()
        {
            return _dataSource->GetRtspEndpoint();
        }

        private unsafe void Cleanup()
        {
            // This deletes at most once: the pointer is nulled afterwards, so a second `Cleanup`
            // does nothing.
            if (_dataSource != null)
                _dataSource->Delete();
            _dataSource = null;
        }
    }
}
