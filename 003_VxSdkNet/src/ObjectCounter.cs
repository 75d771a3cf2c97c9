/*
 * Plain data holder that pairs two grid points with an intersection-area value. The constructor
 * creates both points, so they start non-null. The area starts as Unknown, the enum's zero value.
 */
namespace VxSdkNet
{
    public class ObjectCounter
    {
        private GridPoint __endPoint;

        private IntersectionAreas __intersectionArea;

        private GridPoint __startPoint;

        /// <summary>
        /// The setters accept any value, including null, so the non-null start lasts only until a
        /// caller replaces a point.
        /// </summary>
        public ObjectCounter()
        {
            this.__endPoint = new GridPoint();
            this.__startPoint = new GridPoint();
        }

        public GridPoint EndPoint
        {
            get
            {
                return this.__endPoint;
            }
            set
            {
                this.__endPoint = value;
            }
        }

        public IntersectionAreas IntersectionArea
        {
            get
            {
                return this.__intersectionArea;
            }
            set
            {
                this.__intersectionArea = value;
            }
        }

        public GridPoint StartPoint
        {
            get
            {
                return this.__startPoint;
            }
            set
            {
                this.__startPoint = value;
            }
        }

        /// <summary>
        /// The members get implicit values 0 through 16 in declaration order, from Unknown = 0 to
        /// WestboundThrough = 16. Inserting or reordering members changes those numbers.
        /// </summary>
        public enum IntersectionAreas
        {
            Unknown,
            EastboundLeft,
            EastboundPedestrian,
            EastboundRight,
            EastboundThrough,
            NorthboundLeft,
            NorthboundPedestrian,
            NorthboundRight,
            NorthboundThrough,
            SouthboundLeft,
            SouthboundPedestrian,
            SouthboundRight,
            SouthboundThrough,
            WestboundLeft,
            WestboundPedestrian,
            WestboundRight,
            WestboundThrough
        }
    }
}
