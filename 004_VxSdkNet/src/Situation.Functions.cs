/*
 * Reads a situation's linked data sources, linked devices and snooze intervals, and changes those
 * intervals, all through the native situation pointer. `ReleaseNative` ends its use.
 */
using System.Collections.Generic;
using System.Linq;

namespace VxSdkNet
{
    /// <summary>
    /// The members of Situation that go to the native situation.
    /// </summary>
    public partial class Situation
    {
        public unsafe List<DataSource> GetLinkedDataSources(Dictionary<Filters.Value, string> filters)
        {
            // Each native pointer is wrapped in a new `DataSource`, in the order the native list
            // gives.
            return _situation->GetLinkedDataSources().Select(p => new DataSource((VxSdk.IVxDataSource*)p)).ToList();
        }

        public unsafe List<Device> GetLinkedDevices(Dictionary<Filters.Value, string> filters)
        {
            return _situation->GetLinkedDevices().Select(p => new Device((VxSdk.IVxDevice*)p)).ToList();
        }

        private unsafe List<int> _GetSnoozeIntervals()
        {
            // `ToList` returns a new list, so editing it does not change the situation; changes
            // must go through `_SetSnoozeIntervals`.
            return _situation->GetSnoozeIntervals().ToList();
        }

        private unsafe void _SetSnoozeIntervals(List<int> intervals)
        {
            // The intervals are copied before `Modify` runs, so later changes to the caller's list
            // do not affect the situation.
            _situation->Modify(s => s.SnoozeIntervals = new List<int>(intervals));
        }

        private unsafe void ReleaseNative()
        {
            if (_situation != null)
                _situation->Delete();
            // The pointer is nulled after deletion, so a repeated release does nothing.
            _situation = null;
        }
    }
}
