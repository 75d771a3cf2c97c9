/*
 * Stores optional motion limits: min and max position for X, Y and Z, and min and max speed for X,
 * Y, Z, focus and iris, each range with its own boolean flag. Every value is set on its own, with
 * no check that a flag matches its bounds or that min is at most max. The flag accessors carry
 * one-byte bool marshaling attributes.
 */
using System.Runtime.InteropServices;

namespace VxSdkNet
{
    public class PtzLimits
    {
        #region Fields

        /// <summary>
        /// Eight flags, one per range. Nothing in the class ties a flag to its bounds, so a false
        /// flag leaves its min and max at whatever was last set, 0 by default.
        /// </summary>
        private bool hasLimitPositionX;
        private bool hasLimitPositionY;
        private bool hasLimitPositionZ;
        private bool hasLimitSpeedFocus;
        private bool hasLimitSpeedIris;
        private bool hasLimitSpeedX;
        private bool hasLimitSpeedY;
        private bool hasLimitSpeedZ;
        /// <summary>
        /// Upper bounds for the same eight ranges. They default to 0, and nothing compares them
        /// with the matching minimums.
        /// </summary>
        private int maxPositionX;
        private int maxPositionY;
        private int maxPositionZ;
        private int maxSpeedFocus;
        private int maxSpeedIris;
        private int maxSpeedX;
        private int maxSpeedY;
        private int maxSpeedZ;
        /// <summary>
        /// Lower bounds. A minimum set above its maximum, such as MinSpeedX 10 with MaxSpeedX 5, is
        /// kept as given.
        /// </summary>
        private int minPositionX;
        private int minPositionY;
        private int minPositionZ;
        private int minSpeedFocus;
        private int minSpeedIris;
        private int minSpeedX;
        private int minSpeedY;
        private int minSpeedZ;

        #endregion

        #region HasLimit Properties

        public bool HasLimitPositionX
        {
            // U1 asks the interop marshaler to pass the returned bool as one byte, 1 for true and
            // 0 for false, instead of the four-byte form used for bool by default.
            [return: MarshalAs(UnmanagedType.U1)]
            get => hasLimitPositionX;
            // The matching one-byte marshaling for the value passed into the setter, so reading
            // and writing use the same width.
            [param: MarshalAs(UnmanagedType.U1)]
            set => hasLimitPositionX = value;
        }

        /// <summary>
        /// Each accessor repeats the attributes because an attribute applies only to the accessor
        /// it decorates.
        /// </summary>
        public bool HasLimitPositionY
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => hasLimitPositionY;
            [param: MarshalAs(UnmanagedType.U1)]
            set => hasLimitPositionY = value;
        }

        public bool HasLimitPositionZ
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => hasLimitPositionZ;
            [param: MarshalAs(UnmanagedType.U1)]
            set => hasLimitPositionZ = value;
        }

        public bool HasLimitSpeedFocus
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => hasLimitSpeedFocus;
            [param: MarshalAs(UnmanagedType.U1)]
            set => hasLimitSpeedFocus = value;
        }

        public bool HasLimitSpeedIris
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => hasLimitSpeedIris;
            [param: MarshalAs(UnmanagedType.U1)]
            set => hasLimitSpeedIris = value;
        }

        public bool HasLimitSpeedX
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => hasLimitSpeedX;
            [param: MarshalAs(UnmanagedType.U1)]
            set => hasLimitSpeedX = value;
        }

        public bool HasLimitSpeedY
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => hasLimitSpeedY;
            [param: MarshalAs(UnmanagedType.U1)]
            set => hasLimitSpeedY = value;
        }

        public bool HasLimitSpeedZ
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => hasLimitSpeedZ;
            [param: MarshalAs(UnmanagedType.U1)]
            set => hasLimitSpeedZ = value;
        }

        #endregion

        #region Max Properties

        /// <summary>
        /// Setting a maximum leaves the matching HasLimit flag unchanged, so a caller defining a
        /// range must set the flag as well.
        /// </summary>
        public int MaxPositionX { get => maxPositionX; set => maxPositionX = value; }

        public int MaxPositionY { get => maxPositionY; set => maxPositionY = value; }

        public int MaxPositionZ { get => maxPositionZ; set => maxPositionZ = value; }

        public int MaxSpeedFocus { get => maxSpeedFocus; set => maxSpeedFocus = value; }

        public int MaxSpeedIris { get => maxSpeedIris; set => maxSpeedIris = value; }

        public int MaxSpeedX { get => maxSpeedX; set => maxSpeedX = value; }

        public int MaxSpeedY { get => maxSpeedY; set => maxSpeedY = value; }

        public int MaxSpeedZ { get => maxSpeedZ; set => maxSpeedZ = value; }

        #endregion

        #region Min Properties

        /// <summary>
        /// Minimums act like the maximums: plain stores with no effect on the flags or on the other
        /// bound.
        /// </summary>
        public int MinPositionX { get => minPositionX; set => minPositionX = value; }

        public int MinPositionY { get => minPositionY; set => minPositionY = value; }

        public int MinPositionZ { get => minPositionZ; set => minPositionZ = value; }

        public int MinSpeedFocus { get => minSpeedFocus; set => minSpeedFocus = value; }

        public int MinSpeedIris { get => minSpeedIris; set => minSpeedIris = value; }

        public int MinSpeedX { get => minSpeedX; set => minSpeedX = value; }

        public int MinSpeedY { get => minSpeedY; set => minSpeedY = value; }

        public int MinSpeedZ { get => minSpeedZ; set => minSpeedZ = value; }

        #endregion
    }
}
