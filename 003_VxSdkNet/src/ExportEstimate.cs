/*
 * Plain data holder pairing a bool flag, IsTooLarge, with an int Size; neither setter checks its
 * value, so Size may be zero or negative.
 */
using System.Runtime.InteropServices;

namespace VxSdkNet
{
    public class ExportEstimate
    {
        private bool _isTooLarge;
        public bool IsTooLarge
        {
            // U1 asks interop marshaling to pass this bool as a single byte instead of the default
            // four-byte form.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _isTooLarge;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _isTooLarge = value;
            }
        }

        private int _size;
        public int Size
        {
            get
            {
                return _size;
            }
            set
            {
                _size = value;
            }
        }
    }
}
