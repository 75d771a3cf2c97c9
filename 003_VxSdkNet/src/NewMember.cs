/*
 * Mutable holder for the connection details of a new member: host, port, credentials, a bandwidth
 * figure and an RtspCapability value. Every property stores its value as given with no validation.
 * There is no constructor, so the strings start null, the ints start at 0 and RtspCapabilities
 * starts at its enum's zero value.
 */
namespace VxSdkNet
{
    public class NewMember
    {
        private string _host;
        public string Host
        {
            get
            {
                return _host;
            }
            set
            {
                _host = value;
            }
        }

        /// <summary>
        /// Kept as a plain managed string for this object's lifetime.
        /// </summary>
        private string _password;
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

        private string _username;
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

        /// <summary>
        /// Passed through as a plain int; no unit or range is applied here.
        /// </summary>
        private int _bandwidth;
        public int Bandwidth
        {
            get
            {
                return _bandwidth;
            }
            set
            {
                _bandwidth = value;
            }
        }

        private int _port;
        public int Port
        {
            get
            {
                return _port;
            }
            set
            {
                _port = value;
            }
        }

        private Member.RtspCapability _rtspCapabilities;
        public Member.RtspCapability RtspCapabilities
        {
            get
            {
                return _rtspCapabilities;
            }
            set
            {
                _rtspCapabilities = value;
            }
        }
    }
}
