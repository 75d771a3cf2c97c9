namespace VxSdkNet
{
    /// <summary>
    /// Contains LDAP credentials used to determine if LDAP connection will work.
    /// </summary>
    public class LdapValidationCredentials
    {
        /// <summary>
        /// Plain settings bag with no validation; every field is passed on as set, including nulls
        /// and empty strings.
        /// </summary>
        private string _baseDn;
        /// <summary>
        /// Stored independently of ServerPort, so turning TLS on does not change the port.
        /// </summary>
        private bool _isServerTlsEnabled;
        private bool _isSsoEnabled;
        private bool _isTwoStageBindingEnabled;
        /// <summary>
        /// Held as one string; no list format or separator is enforced by this class.
        /// </summary>
        private string _objectClasses;
        /// <summary>
        /// Password is stored as a plain managed string, so it stays in memory until the object is
        /// collected.
        /// </summary>
        private string _password;
        private string _searchAttributes;
        /// <summary>
        /// The search account and password are only meaningful together, for example when two-stage
        /// binding is on.
        /// </summary>
        private string _searchDnAccount;
        /// <summary>
        /// Separate from Password, so the search account can authenticate independently of the user
        /// under test.
        /// </summary>
        private string _searchDnPassword;
        private string _serverName;
        /// <summary>
        /// Defaults to 0 when left unset; nothing here supplies a standard LDAP port.
        /// </summary>
        private int _serverPort;
        /// <summary>
        /// Only meaningful together with IsSsoEnabled; the two are not checked against each other
        /// here.
        /// </summary>
        private string _ssoDomain;
        private bool _useLdapUsersAndRoles;
        private string _username;
        /// <summary>
        /// Root and system DNs are kept apart from BaseDn and are not derived from it.
        /// </summary>
        private string _vxRootDn;
        private string _vxSystemDn;

        /// <summary>
        /// Sets BaseDn used for validation.
        /// </summary>
        public string BaseDn
        {
            get { return _baseDn; }
            set { _baseDn = value; }
        }

        /// <summary>
        /// True if TLS should be used with the LDAP server.
        /// </summary>
        public bool IsServerTlsEnabled
        {
            get { return _isServerTlsEnabled; }
            set { _isServerTlsEnabled = value; }
        }

        /// <summary>
        /// Sets IsSsoEnabled used for validation.
        /// </summary>
        public bool IsSsoEnabled
        {
            get { return _isSsoEnabled; }
            set { _isSsoEnabled = value; }
        }

        /// <summary>
        /// True if Two Stage Binding should be used with the LDAP server
        /// </summary>
        public bool IsTwoStageBindingEnabled
        {
            get { return _isTwoStageBindingEnabled; }
            set { _isTwoStageBindingEnabled = value; }
        }

        /// <summary>
        /// Sets ObjectClasses used for validation.
        /// </summary>
        public string ObjectClasses
        {
            get { return _objectClasses; }
            set { _objectClasses = value; }
        }

        /// <summary>
        /// Sets Password used for validation.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Sets SearchAttributes used for validation.
        /// </summary>
        public string SearchAttributes
        {
            get { return _searchAttributes; }
            set { _searchAttributes = value; }
        }

        /// <summary>
        /// Sets SearchDnAccount used for validation.
        /// </summary>
        public string SearchDnAccount
        {
            get { return _searchDnAccount; }
            set { _searchDnAccount = value; }
        }

        /// <summary>
        /// Sets SearchDnPassword used for validation.
        /// </summary>
        public string SearchDnPassword
        {
            get { return _searchDnPassword; }
            set { _searchDnPassword = value; }
        }

        /// <summary>
        /// Sets ServerName used for validation.
        /// </summary>
        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        /// <summary>
        /// Sets ServerPort used for validation.
        /// </summary>
        public int ServerPort
        {
            get { return _serverPort; }
            set { _serverPort = value; }
        }

        /// <summary>
        /// Sets SsoDomain used for validation.
        /// </summary>
        public string SsoDomain
        {
            get { return _ssoDomain; }
            set { _ssoDomain = value; }
        }

        /// <summary>
        /// Sets UseLdapUsersAndRoles used for validation.
        /// </summary>
        public bool UseLdapUsersAndRoles
        {
            get { return _useLdapUsersAndRoles; }
            set { _useLdapUsersAndRoles = value; }
        }

        /// <summary>
        /// Sets Username used for validation.
        /// </summary>
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        /// <summary>
        /// Sets VxRootDn used for validation.
        /// </summary>
        public string VxRootDn
        {
            get { return _vxRootDn; }
            set { _vxRootDn = value; }
        }

        /// <summary>
        /// Sets VxSystemDn used for validation.
        /// </summary>
        public string VxSystemDn
        {
            get { return _vxSystemDn; }
            set { _vxSystemDn = value; }
        }
    }
}
