/*
 * Reads an event's native properties and its linked device and situation, wrapping native pointers
 * in managed objects. `ReleaseNative` deletes the native event, after which none of these members
 * may run.
 */
using System.Collections.Generic;

namespace VxSdkNet
{
    /// <summary>
    /// The members of Event that go to the native event.
    /// </summary>
    public partial class Event
    {
        private unsafe List<KeyValuePair<string, string>> _GetProperties()
        {
            return _event->GetProperties();
        }

        private unsafe Device _GetGeneratorDevice()
        {
            // The device is looked up by the event's `GeneratorDeviceId`. If no such device is
            // found, the native call returns null and this yields null.
            var device = _event->GetDevice(GeneratorDeviceId);
            return device == null ? null : new Device(device);
        }

        private unsafe Device _GetSourceDevice()
        {
            // This uses the same lookup as the generator device, but keyed by `SourceDeviceId`.
            var device = _event->GetDevice(SourceDeviceId);
            return device == null ? null : new Device(device);
        }

        private unsafe Situation _GetSituation()
        {
            var situation = _event->GetSituation();
            return situation == null ? null : new Situation(situation);
        }

        private unsafe void ReleaseNative()
        {
            // The pointer is nulled after `Delete`, so a second release does nothing.
            if (_event != null)
                _event->Delete();
            _event = null;
        }
    }
}
