/*
 * Mutable holder for a new data object: a client type string, a data payload string and a privacy
 * flag, each stored as set with no validation.
 */
using System.Runtime.InteropServices;

namespace VxSdkNet
{
    public class NewDataObject
    {
        private string _clientType;
        public string ClientType
        {
            get
            {
                return _clientType;
            }
            set
            {
                _clientType = value;
            }
        }

        private string _data;
        public string Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        private bool _isPrivate;
        public bool IsPrivate
        {
            // U1 marshals the flag as one byte; it defaults to false until set.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _isPrivate;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _isPrivate = value;
            }
        }
    }
}
