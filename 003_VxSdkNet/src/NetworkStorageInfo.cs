using VxSdk;

namespace VxSdkNet
{
    /// <summary>
    /// Holds a network storage path and its credentials as plain strings; nothing is validated and
    /// each field is null until set.
    /// </summary>
    public class NetworkStorageInfo
    {
        private string password;
        private string path;
        private string username;
        public NetworkStorageInfo() {
        }
        public string Password {
            get { return password; }
            set { password = value; }
        }

        public string Path {
            get { return path; }
            set { path = value; }
        }

        public string Username {
            get { return username; }
            set { username = value; }
        }
    }
}
