namespace VxSdkNet
{
    /// <summary>
    /// Contains information needed to add a new AnalyticBehavior.
    /// </summary>
    public class NewAnalyticBehavior
    {
        /// <summary>
        /// Chooses which one of the three settings objects below is meaningful; the others are not
        /// cleared when this changes.
        /// </summary>
        private AnalyticBehavior.AnalyticBehaviorType _behaviorType;
        /// <summary>
        /// Filled in from the stored result after the add; a value set beforehand is ignored by the
        /// add call.
        /// </summary>
        private string _id;
        private bool _isEnabled;
        private string _name;
        /// <summary>
        /// Only read when BehaviorType is ObjectLineCounter, and left null otherwise.
        /// </summary>
        private ObjectLineCounter _objectLineCounter;
        private AnalyticBehavior.AnalyticObjectType _objectType;
        /// <summary>
        /// Only read when BehaviorType is ObjectInZone, and left null otherwise.
        /// </summary>
        private ObjectInZone _objectInZone;
        /// <summary>
        /// Paired with BehaviorType ObjectWrongWay, whose enum name differs from this property's
        /// name.
        /// </summary>
        private ObjectWrongWayZone _objectWrongWayZone;
        /// <summary>
        /// No range is enforced here, so any int, including zero or negative, passes through
        /// unchanged.
        /// </summary>
        private int _severity;

        /// <summary>
        /// The type of Analytic Behavior to add.
        /// </summary>
        public AnalyticBehavior.AnalyticBehaviorType BehaviorType
        {
            get
            {
                return _behaviorType;
            }
            set
            {
                // Setting the type does not check that the matching settings object has been set.
                _behaviorType = value;
            }
        }

        /// <summary>
        /// Gets or sets Id.  This will be set based on actual result
        /// of database.  It is ignored in the AddAnalyticBehavior SDK call.
        /// </summary>
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// True if this should be enabled on creation.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets Name of the AnalyticBehavior.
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
        /// Holds Settings on how to create this ObjectLineCounter.  Only used
        /// when BehaviorType is ObjectLineCounter.
        /// </summary>
        public ObjectLineCounter ObjectLineCounter
        {
            get
            {
                return _objectLineCounter;
            }
            set
            {
                _objectLineCounter = value;
            }
        }

        /// <summary>
        /// Gets or sets ObjectType.
        /// </summary>
        public AnalyticBehavior.AnalyticObjectType ObjectType
        {
            get
            {
                return _objectType;
            }
            set
            {
                _objectType = value;
            }
        }

        /// <summary>
        /// Holds Settings on how to create this ObjectInZone.  Only used
        /// when BehaviorType is ObjectInZone.
        /// </summary>
        public ObjectInZone ObjectInZone
        {
            get
            {
                return _objectInZone;
            }
            set
            {
                _objectInZone = value;
            }
        }

        /// <summary>
        /// Holds Settings on how to create this ObjectWrongWayZone.  Only used
        /// when BehaviorType is ObjectWrongWay.
        /// </summary>
        public ObjectWrongWayZone ObjectWrongWayZone
        {
            get
            {
                return _objectWrongWayZone;
            }
            set
            {
                _objectWrongWayZone = value;
            }
        }

        /// <summary>
        /// Gets or sets Severity associated with this behavior.
        /// </summary>
        public int Severity
        {
            get { return _severity; }
            set { _severity = value; }
        }
    }
}
