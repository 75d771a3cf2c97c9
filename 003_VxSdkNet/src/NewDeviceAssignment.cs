/*
 * Groups a device id and a volume group id with a list of data source ids, all freely settable and
 * with no checks on any of them.
 */
using System.Collections.Generic;

namespace VxSdkNet
{
    public class NewDeviceAssignment
    {
        #region Constructors

        /// <summary>
        /// The list is created here so callers can Add ids right away, but the DataSourceIds setter
        /// still accepts null or a shared list.
        /// </summary>
        public NewDeviceAssignment()
        {
            dataSourceIds = new List<string>();
        }

        #endregion

        #region Fields

        private List<string> dataSourceIds;
        private string deviceId;
        private string volumeGroupId;

        #endregion

        #region Properties

        public List<string> DataSourceIds { get => dataSourceIds; set => dataSourceIds = value; }

        public string DeviceId { get => deviceId; set => deviceId = value; }

        public string VolumeGroupId { get => volumeGroupId; set => volumeGroupId = value; }

        #endregion
    }
}
