/*
 * Holds one span on a given weekday: a day value and a start and end DateTime, stored as set with
 * no check that start precedes end.
 */
using System;

namespace VxSdkNet
{
    public class TimeRange
    {
        /// <summary>
        /// Numbers Monday 1 through Sunday 7, with 0 as Unknown, unlike System.DayOfWeek, where
        /// Sunday is 0. Inside TimeRange this nested enum hides System.DayOfWeek from the using
        /// directive.
        /// </summary>
        public enum DayOfWeek
        {
            Unknown = 0,
            Monday = 1,
            Tuesday = 2,
            Wednesday = 3,
            Thursday = 4,
            Friday = 5,
            Saturday = 6,
            Sunday = 7,
        }

        private DayOfWeek _day;
        public DayOfWeek Day
        {
            get
            {
                return _day;
            }
            set
            {
                _day = value;
            }
        }

        /// <summary>
        /// An unset EndTime stays DateTime.MinValue, and the date part of an assigned value is kept
        /// as given.
        /// </summary>
        private DateTime _endTime;
        public DateTime EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                _endTime = value;
            }
        }

        private DateTime _startTime;
        public DateTime StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                _startTime = value;
            }
        }
    }
}
