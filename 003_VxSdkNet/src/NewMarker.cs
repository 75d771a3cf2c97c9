namespace VxSdkNet
{
    /// <summary>
    /// Contains information needed to add a new Marker.
    /// </summary>
    public class NewMarker
    {
        /// <summary>
        /// No check is made that this identifier refers to an existing data source.
        /// </summary>
        private string _associatedDataSourceId;
        /// <summary>
        /// Kept on the object, but the add call ignores it, so a new marker's direction cannot be
        /// set through this value.
        /// </summary>
        private float _direction;
        /// <summary>
        /// Names the layer the marker is placed on; no check is made that the layer exists.
        /// </summary>
        private string _layerName;
        private string _name;
        /// <summary>
        /// X and Y are unvalidated floats and may hold NaN or infinity; their coordinate space is
        /// defined by the layer they are placed on.
        /// </summary>
        private float _x;
        private float _y;

        /// <summary>
        /// Gets or sets AssociatedDataSourceId.
        /// </summary>
        public string AssociatedDataSourceId
        {
            get
            {
                return _associatedDataSourceId;
            }
            set
            {
                _associatedDataSourceId = value;
            }
        }

        /// <summary>
        /// Gets or sets Direction.  This will be ignored when sent to the
        /// SDK.
        /// </summary>
        public float Direction
        {
            get
            {
                return _direction;
            }
            set
            {
                _direction = value;
            }
        }

        /// <summary>
        /// Gets or sets LayerName.
        /// </summary>
        public string LayerName
        {
            get
            {
                return _layerName;
            }
            set
            {
                _layerName = value;
            }
        }

        /// <summary>
        /// Gets or sets Name.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Gets or sets X.
        /// </summary>
        public float X
        {
            get
            {
                return _x;
            }
            set
            {
                _x = value;
            }
        }

        /// <summary>
        /// Gets or sets Y.
        /// </summary>
        public float Y
        {
            get
            {
                return _y;
            }
            set
            {
                _y = value;
            }
        }
    }
}
