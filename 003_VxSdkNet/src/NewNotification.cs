using System.Collections.Generic;

namespace VxSdkNet
{
	/// <summary>
	/// Both recipient lists start empty rather than null, so an untouched notification carries
	/// empty lists, not the null the property comments describe.
	/// </summary>
	public class NewNotification
	{
		private List<Role> _roles;
		private List<User> _users;

		public NewNotification()
		{
			Roles = new List<Role>();
			Users = new List<User>();
		}

		// List of recipient user roles. Null to ignore.
		public List<Role> Roles { get { return _roles; } set { _roles = value; } }

		// List of recipient users. Null to ignore.
		public List<User> Users { get { return _users; } set { _users = value; } }
	}
}
