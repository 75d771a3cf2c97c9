namespace VxSdkNet
{
    /// <summary>
    /// Contains information needed for connecting to an SMTP server.
    /// </summary>
    public class SmtpInfo
    {
        /// <summary>
        /// Addresses are stored as given, with no format check.
        /// </summary>
        private string _fromAddress;
        private string _host;
        /// <summary>
        /// Password is kept as a plain managed string for as long as this object lives.
        /// </summary>
        private string _password;
        /// <summary>
        /// Defaults to 0 when left unset; no standard mail port is filled in here.
        /// </summary>
        private int _smtpPort;
        /// <summary>
        /// The unit is not fixed by this class, and zero or negative values are accepted.
        /// </summary>
        private int _timeout;
        private string _toAddress;
        private string _username;
        /// <summary>
        /// Independent of SmtpPort; enabling it does not change the port.
        /// </summary>
        private bool _useSmtps;

        /// <summary>
        /// Gets or sets FromAddress.
        /// </summary>
        public string FromAddress
        {
            get { return _fromAddress; }
            set { _fromAddress = value; }
        }

        /// <summary>
        /// Gets or sets Host.
        /// </summary>
        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }

        /// <summary>
        /// Gets or sets Password.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Gets or sets SmtpPort.
        /// </summary>
        public int SmtpPort
        {
            get { return _smtpPort; }
            set { _smtpPort = value; }
        }

        /// <summary>
        /// Gets or sets Timeout.
        /// </summary>
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        /// <summary>
        /// Gets or sets ToAddress.
        /// </summary>
        public string ToAddress
        {
            get { return _toAddress; }
            set { _toAddress = value; }
        }

        /// <summary>
        /// Gets or sets Username.
        /// </summary>
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        /// <summary>
        /// Gets or sets UseSmtps.
        /// </summary>
        public bool UseSmtps
        {
            get { return _useSmtps; }
            set { _useSmtps = value; }
        }
    }
}
