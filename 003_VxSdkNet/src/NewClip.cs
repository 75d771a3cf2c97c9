/*
 * Carries the inputs for creating a clip: a data source id, a data storage id and a start and end
 * time, held as plain settable values. Nothing is checked, so EndTime may precede StartTime, the
 * ids start as null and both times start as default(DateTime).
 */
using System;

namespace VxSdkNet
{
    public class NewClip
    {
        #region Fields

        private string dataSourceId;
        private string dataStorageId;
        private DateTime endTime;
        private DateTime startTime;

        #endregion

        #region Properties

        // DataSourceId property
        public string DataSourceId { get => dataSourceId; set => dataSourceId = value; }

        // DataStorageId property
        public string DataStorageId { get => dataStorageId; set => dataStorageId = value; }

        // EndTime property
        public DateTime EndTime { get => endTime; set => endTime = value; }

        // StartTime property
        public DateTime StartTime { get => startTime; set => startTime = value; }

        #endregion
    }
}
