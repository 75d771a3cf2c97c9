namespace VxSdkNet
{
    /// <summary>
    /// Contains information needed to add a new Volume Group.
    /// </summary>
    public class NewVolumeGroup
    {
        /// <summary>
        /// Defaults to false, so a new group is not an archive group unless this is set.
        /// </summary>
        private bool _isArchiveGroup;
        /// <summary>
        /// Not checked for null, empty or duplicate names.
        /// </summary>
        private string _name;

        /// <summary>
        /// Sets IsArchiveGroup used when creating a new VolumeGroup.
        /// </summary>
        public bool IsArchiveGroup
        {
            get { return _isArchiveGroup; }
            set { _isArchiveGroup = value; }
        }

        /// <summary>
        /// Sets Name used when creating a new VolumeGroup.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
