/*
 * Holds a mutable list of grid points that starts empty rather than null, so callers can add to it
 * at once.
 */
using System.Collections.Generic;

namespace VxSdkNet
{
    public class ObjectZone
    {
        private List<GridPoint> __vertices;

        public ObjectZone()
        {
            this.__vertices = new List<GridPoint>();
        }

        public List<GridPoint> Vertices
        {
            get
            {
                return this.__vertices;
            }
            set
            {
                // Replaces the list reference itself, so the object can end up sharing a caller's
                // list or holding null.
                this.__vertices = value;
            }
        }
    }
}
