using System;

namespace VxSdkNet
{
    /// <summary>
    /// Contains information needed to add a new volume to a volume group.
    /// </summary>
    public class NewVolume
    {
        /// <summary>
        /// A float with no range check, so negative or fractional values pass through unchanged.
        /// </summary>
        private float _buffer;
        private string _domain;
        /// <summary>
        /// Only a flag here; how much bandwidth it reserves is not decided by this class.
        /// </summary>
        private bool _isBandwidthReserved;
        /// <summary>
        /// Password is kept as a plain managed string for as long as this object lives.
        /// </summary>
        private string _password;
        /// <summary>
        /// Path, Username, Password and Domain are stored as given, with no check that the path or
        /// the credentials work.
        /// </summary>
        private string _path;
        private string _username;

        /// <summary>
        /// Sets Buffer to be used when creating a new volume using a SlotVolumeInfo object.
        /// </summary>
        public float Buffer
        {
            get { return _buffer; }
            set { _buffer = value; }
        }

        /// <summary>
        /// Sets Domain to be used when creating a new volume using a SlotVolumeInfo object.
        /// </summary>
        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        /// <summary>
        /// True if IsBandwidthReserved for this volume.
        /// </summary>
        public bool IsBandwidthReserved
        {
            get { return _isBandwidthReserved; }
            set { _isBandwidthReserved = value; }
        }

        /// <summary>
        /// Sets Password to be used when creating a new volume using a SlotVolumeInfo object.
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// Sets Path to be used when creating a new volume using a SlotVolumeInfo object.
        /// </summary>
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        /// <summary>
        /// Sets Username to be used when creating a new volume using a SlotVolumeInfo object.
        /// </summary>
        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
            }
        }
    }
}
