using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    /// <summary>
    /// Represents a schedule in a system.
    /// Schedules are used to associate data sources with schedule triggers,
    /// narrowing down when and how a data source should be recording.
    /// </summary>
    public unsafe partial class Schedule : IDisposable
    {
        /// <summary>
        /// Native pointer wrapped by this object; every property reads through it, so it must stay
        /// valid until disposed.
        /// </summary>
        internal VxSdk.IVxSchedule* _schedule;

        /// <summary>
        /// Initializes a new instance of the <see cref="Schedule" /> class.
        /// </summary>
        /// <param name="vxSchedule">The native schedule.</param>
        public Schedule(VxSdk.IVxSchedule* vxSchedule)
        {
            _schedule = vxSchedule;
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
            get { return (Actions)_schedule->action; }
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        public string Id
        {
            get { return VxMarshal.ConvertString(_schedule->id); }
        }

        /// <summary>
        /// Gets the system resource limits.
        /// </summary>
        public ResourceLimits Limits
        {
            get { return _GetLimits(); }
        }

        /// <summary>
        /// Gets the list of linked data sources.
        /// </summary>
        public List<DataSource> LinkedDataSources
        {
            // Passing null reads the linked data sources without any filter; each read builds new
            // wrapper objects.
            get { return GetLinkedDataSources(null); }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get { return VxMarshal.ConvertString(_schedule->name); }
        }

        /// <summary>
        /// Gets the schedule triggers.
        /// </summary>
        public List<ScheduleTrigger> ScheduleTriggers
        {
            // Each read builds new ScheduleTrigger wrappers that point into this schedule's native
            // data.
            get { return _GetScheduleTriggers(); }
        }

        /// <summary>
        /// Gets a value indicating whether to use all data sources.
        /// </summary>
        public bool UseAllDataSources
        {
            // Read straight from native memory on each access.
            get { return _schedule->useAllDataSources; }
        }

        /// <summary>
        /// Releases the native schedule.
        /// </summary>
        /// <param name="disposing">Whether the call comes from <see cref="Dispose()" />.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // The disposing flag is ignored, so the native schedule is released the same way on
            // every call.
            ReleaseNative();
        }

        /// <summary>
        /// Releases the native schedule.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose has already released the native memory, so no finalizer needs to run.
            GC.SuppressFinalize(this);
        }
    }
}
