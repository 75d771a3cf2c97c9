using System.Collections.Generic;

namespace VxSdkNet
{
    /// <summary>
    /// Contains information needed to add a new User.
    /// </summary>
    public class NewUser
    {
        /// <summary>
        /// Stored apart from Domain; no relation between the two is enforced here.
        /// </summary>
        private bool _canBypassLdap;
        private string _domain;
        private string _email;
        private string _employeeId;
        private string _firstName;
        private bool _isPasswordExpirationDisabled;
        private string _lastName;
        /// <summary>
        /// MustChangePassword and IsPasswordExpirationDisabled are independent flags and are not
        /// checked against each other.
        /// </summary>
        private bool _mustChangePassword;
        /// <summary>
        /// Name is separate from FirstName and LastName and is not built from them.
        /// </summary>
        private string _name;
        private string _note;
        /// <summary>
        /// Password is a plain managed string that stays in memory until the object is collected.
        /// </summary>
        private string _password;
        /// <summary>
        /// Stored as a list of pairs rather than a dictionary, so the same phone type may appear
        /// more than once.
        /// </summary>
        private List<KeyValuePair<User.PhoneType, string>> _phoneNumbers;

        /// <summary>
        /// Initializes new instance of NewUser class.
        /// </summary>
        public NewUser()
        {
            // Created here so callers can add numbers at once without a null check.
            _phoneNumbers = new List<KeyValuePair<User.PhoneType, string>>();
        }

        /// <summary>
        /// Gets or sets CanBypassLdap.
        /// </summary>
        public bool CanBypassLdap
        {
            get { return _canBypassLdap; }
            set { _canBypassLdap = value; }
        }

        /// <summary>
        /// Gets or sets Domain.
        /// </summary>
        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        /// <summary>
        /// Gets or sets Email.
        /// </summary>
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// Gets or sets EmployeeId.
        /// </summary>
        public string EmployeeId
        {
            get { return _employeeId; }
            set { _employeeId = value; }
        }

        /// <summary>
        /// Gets or sets FirstName.
        /// </summary>
        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        /// <summary>
        /// Gets or sets IsPasswordExpirationDisabled.
        /// </summary>
        public bool IsPasswordExpirationDisabled
        {
            get
            {
                return _isPasswordExpirationDisabled;
            }
            set
            {
                _isPasswordExpirationDisabled = value;
            }
        }

        /// <summary>
        /// Gets or sets LastName.
        /// </summary>
        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        /// <summary>
        /// Gets or sets MustChangePassword.
        /// </summary>
        public bool MustChangePassword
        {
            get { return _mustChangePassword; }
            set { _mustChangePassword = value; }
        }

        /// <summary>
        /// Gets or sets Name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets Note.
        /// </summary>
        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }

        /// <summary>
        /// Gets or sets Password.
        /// </summary>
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

        /// <summary>
        /// Gets or sets PhoneNumbers associated with this user.
        /// </summary>
        public List<KeyValuePair<User.PhoneType, string>> PhoneNumbers
        {
            get { return _phoneNumbers; }
            // The setter accepts null and replaces the list created in the constructor, so readers
            // must handle null after assignment.
            set { _phoneNumbers = value; }
        }
    }
}
