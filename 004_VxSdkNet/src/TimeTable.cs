using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    /// <summary>
    /// Represents a time table in a system.
    /// Time tables are used to define time periods that are active both on a weekly basis and for specific date ranges.
    /// </summary>
    public unsafe partial class TimeTable : IDisposable
    {
        /// <summary>
        /// Native pointer wrapped by this object; every property reads through it, so it must stay
        /// valid until disposed.
        /// </summary>
        internal VxSdk.IVxTimeTable* _timeTable;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeTable" /> class.
        /// </summary>
        /// <param name="vxTimeTable">The native time table.</param>
        public TimeTable(VxSdk.IVxTimeTable* vxTimeTable)
        {
            _timeTable = vxTimeTable;
        }

        /// <summary>
        /// Gets the end date.
        /// </summary>
        public DateTime EndDate
        {
            // The end date is converted from native form on every read, not cached.
            get { return VxMarshal.ConvertDateTime(_timeTable->endDate); }
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        public string Id
        {
            get { return VxMarshal.ConvertString(_timeTable->id); }
        }

        /// <summary>
        /// Gets the system resource limits.
        /// </summary>
        public ResourceLimits Limits
        {
            get { return _GetLimits(); }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get { return VxMarshal.ConvertString(_timeTable->name); }
        }

        /// <summary>
        /// Gets the start date.
        /// </summary>
        public DateTime StartDate
        {
            get { return VxMarshal.ConvertDateTime(_timeTable->startDate); }
        }

        /// <summary>
        /// Gets or sets the weekly time range.
        /// </summary>
        public List<TimeRange> WeeklyTimeRanges
        {
            // Each read builds a new list from native memory; editing that list does not change
            // the time table.
            get { return _GetWeeklyTimeRanges(); }
            // To change the ranges, assign a whole list; the setter writes it through to the
            // native time table.
            set { _SetWeeklyTimeRanges(value); }
        }

        /// <summary>
        /// Releases the native time table.
        /// </summary>
        /// <param name="disposing">Whether the call comes from <see cref="Dispose()" />.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // The disposing flag is ignored, so the native time table is released the same way on
            // every call.
            ReleaseNative();
        }

        /// <summary>
        /// Releases the native time table.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose has already released the native memory, so no finalizer needs to run.
            GC.SuppressFinalize(this);
        }
    }
}
