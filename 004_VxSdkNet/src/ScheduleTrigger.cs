using System;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    /// <summary>
    /// Represents a schedule trigger in a system.
    /// Schedule triggers are used to connect monitors to a particular time table and event situation.
    /// </summary>
    public unsafe partial class ScheduleTrigger : IDisposable
    {
        /// <summary>
        /// Native pointer wrapped by this object; every property reads through it, so it must stay
        /// valid until disposed.
        /// </summary>
        internal VxSdk.IVxScheduleTrigger* _scheduleTrigger;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleTrigger" /> class.
        /// </summary>
        /// <param name="vxScheduleTrigger">The native schedule trigger.</param>
        public ScheduleTrigger(VxSdk.IVxScheduleTrigger* vxScheduleTrigger)
        {
            _scheduleTrigger = vxScheduleTrigger;
        }

        /// <summary>
        /// Specifies the actions.
        /// </summary>
        public enum Actions
        {
            /// <summary>Unknown value.</summary>
            Unknown = 0,
            /// <summary>Event source start and stop.</summary>
            EventSourceRecord = 1,
            /// <summary>Timed start and stop.</summary>
            Record = 2,
        }

        /// <summary>
        /// Gets the action.
        /// </summary>
        public Actions Action
        {
            // Casting the native integer does not check it, so a value outside 0 to 2 comes back
            // as an unnamed Actions value rather than Unknown.
            get { return (Actions)_scheduleTrigger->action; }
        }

        /// <summary>
        /// Gets the event situation type ID.
        /// </summary>
        public string EventSituationType
        {
            // Built with the string constructor over a native character pointer rather than
            // VxMarshal.ConvertString, so the text must be null-terminated in native memory.
            get { return new string(_scheduleTrigger->eventSituationType); }
        }

        /// <summary>
        /// Gets the framerate.
        /// </summary>
        public Clip.RecordingFramerates Framerate
        {
            // The native value is cast without checking, so it may not match any named framerate.
            get { return (Clip.RecordingFramerates)_scheduleTrigger->framerate; }
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        public string Id
        {
            get { return VxMarshal.ConvertString(_scheduleTrigger->id); }
        }

        /// <summary>
        /// Gets the inactive event situation type ID.
        /// </summary>
        public string InactiveEventSituationType
        {
            // Read the same way as EventSituationType, so the same null-termination rule applies.
            get { return new string(_scheduleTrigger->inactiveEventSituationType); }
        }

        /// <summary>
        /// Gets the system resource limits.
        /// </summary>
        public ResourceLimits Limits
        {
            get { return _GetLimits(); }
        }

        /// <summary>
        /// Gets the post trigger length.
        /// </summary>
        public int PostTrigger
        {
            // This is the raw native integer; it is not converted to other units.
            get { return _scheduleTrigger->postTrigger; }
        }

        /// <summary>
        /// Gets the pre trigger length.
        /// </summary>
        public int PreTrigger
        {
            get { return _scheduleTrigger->preTrigger; }
        }

        /// <summary>
        /// Gets the timeout.
        /// </summary>
        public int Timeout
        {
            // This is the raw native integer; it is not converted to other units.
            get { return _scheduleTrigger->timeout; }
        }

        /// <summary>
        /// Gets the time table ID.
        /// </summary>
        public string TimeTableId
        {
            get { return VxMarshal.ConvertString(_scheduleTrigger->timeTableId); }
        }

        /// <summary>
        /// Releases the native schedule trigger.
        /// </summary>
        /// <param name="disposing">Whether the call comes from <see cref="Dispose()" />.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // The disposing flag is ignored, so the native trigger is released the same way on
            // every call.
            ReleaseNative();
        }

        /// <summary>
        /// Releases the native schedule trigger.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose has already released the native memory, so no finalizer needs to run.
            GC.SuppressFinalize(this);
        }
    }
}
