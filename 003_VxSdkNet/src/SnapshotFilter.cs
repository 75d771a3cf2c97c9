/*
 * Holds snapshot search settings as plain fields: start and end times, an offset and a width. The
 * constructor and Dispose both reset them through Clear, and no native handle is involved.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
    public class SnapshotFilter : IDisposable
    {
        /// <summary>
        /// A boxed DateTime that EndTime unboxes on read.
        /// </summary>
        internal System.ValueType _endTime;

        internal System.ValueType _startTime;

        internal int _offset;

        internal int _width;

        public SnapshotFilter()
        {
            // Without this, both boxed time fields would be null and the first EndTime or
            // StartTime read would throw.
            Clear();
        }

        public DateTime EndTime
        {
            get
            {
                return (DateTime)_endTime;
            }
            set
            {
                _endTime = value;
            }
        }

        public int Offset
        {
            get
            {
                return _offset;
            }
            set
            {
                _offset = value;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return (DateTime)_startTime;
            }
            set
            {
                _startTime = value;
            }
        }

        public int Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        internal void Clear()
        {
            // default(DateTime) is DateTime.MinValue, so a cleared filter reads back MinValue for
            // both times and 0 for offset and width.
            _endTime = default(DateTime);
            _startTime = default(DateTime);
            _offset = 0;
            _width = 0;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing == true)
            {
                // Both branches only reset fields, and nothing is released, so the filter stays
                // usable after Dispose.
                Clear();
            }
            else
            {
                Clear();
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
    }
}
