/*
 * Mutable holder for one clip of an export: a data source id, a data encoding id and a start and
 * end time. Values are stored as set, and nothing here checks that StartTime comes before EndTime.
 */
using System;

namespace VxSdkNet
{
    public class NewExportClip
    {
        private string _dataEncodingId;
        public string DataEncodingId
        {
            get
            {
                return _dataEncodingId;
            }
            set
            {
                _dataEncodingId = value;
            }
        }

        private string _dataSourceId;
        public string DataSourceId
        {
            get
            {
                return _dataSourceId;
            }
            set
            {
                _dataSourceId = value;
            }
        }

        /// <summary>
        /// An unset time stays DateTime.MinValue, and the Kind of an assigned value is kept
        /// unchanged.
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
