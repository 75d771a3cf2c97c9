// Classes of VxSdkNet.cs that nothing calls, left out of the build and moved here unchanged.
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VxSdkNet;
using System.Windows.Forms;
using System.Collections.Generic;

namespace VxSdkNet
{
	/// <summary>
	/// Plain data holder for a time table to be created. Each property reads and writes its backing
	/// field with no checks, so null, DateTime.MinValue or an end before the start pass through
	/// unchanged.
	/// </summary>
	public class NewTimeTable
	{
		private DateTime _EndDate;

		private string _Id;

		private string _Name;

		private DateTime _StartDate;

		private List<TimeRange> _WeeklyTimeRanges;

		public NewTimeTable()
		{
			// Starts with an empty list, so WeeklyTimeRanges is not null until a caller sets it to
			// null. The setter stores the given list itself rather than a copy.
			_WeeklyTimeRanges = new List<TimeRange>();
		}

		public DateTime EndDate
		{
			get
			{
				return _EndDate;
			}
			set
			{
				_EndDate = value;
			}
		}

		public string Id
		{
			get
			{
				return _Id;
			}
			set
			{
				_Id = value;
			}
		}

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}

		public DateTime StartDate
		{
			get
			{
				return _StartDate;
			}
			set
			{
				_StartDate = value;
			}
		}

		public List<TimeRange> WeeklyTimeRanges
		{
			get
			{
				return _WeeklyTimeRanges;
			}
			set
			{
				_WeeklyTimeRanges = value;
			}
		}
	}
}

namespace VxSdkNet
{
	/// <summary>
	/// Data holder for a user to be created, in the same style. No field is validated, and Password
	/// is kept as an ordinary string like the others.
	/// </summary>
	public class NewUser
	{
		private bool _CanBypassLdap;

		private string _Domain;

		private string _Email;

		private string _EmployeeId;

		private string _FirstName;

		private bool _IsPasswordExpirationDisabled;

		private string _LastName;

		private bool _MustChangePassword;

		private string _Name;

		private string _Note;

		private string _Password;

		private List<KeyValuePair<User.PhoneType, string>> _PhoneNumbers;

		public NewUser()
		{
			// Starts empty. The list of pairs, unlike a dictionary, lets one PhoneType appear more
			// than once.
			_PhoneNumbers = new List<KeyValuePair<User.PhoneType, string>>();
		}

		public bool CanBypassLdap
		{
			// MarshalAs U1 makes the bool travel as one byte when this accessor is called across a
			// native boundary; in plain managed use it changes nothing.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return _CanBypassLdap;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_CanBypassLdap = value;
			}
		}

		public string Domain
		{
			get
			{
				return _Domain;
			}
			set
			{
				_Domain = value;
			}
		}

		public string Email
		{
			get
			{
				return _Email;
			}
			set
			{
				_Email = value;
			}
		}

		public string EmployeeId
		{
			get
			{
				return _EmployeeId;
			}
			set
			{
				_EmployeeId = value;
			}
		}

		public string FirstName
		{
			get
			{
				return _FirstName;
			}
			set
			{
				_FirstName = value;
			}
		}

		public bool IsPasswordExpirationDisabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return _IsPasswordExpirationDisabled;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_IsPasswordExpirationDisabled = value;
			}
		}

		public string LastName
		{
			get
			{
				return _LastName;
			}
			set
			{
				_LastName = value;
			}
		}

		public bool MustChangePassword
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return _MustChangePassword;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_MustChangePassword = value;
			}
		}

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}

		public string Note
		{
			get
			{
				return _Note;
			}
			set
			{
				_Note = value;
			}
		}

		public string Password
		{
			get
			{
				return _Password;
			}
			set
			{
				_Password = value;
			}
		}

		public List<KeyValuePair<User.PhoneType, string>> PhoneNumbers
		{
			get
			{
				return _PhoneNumbers;
			}
			set
			{
				_PhoneNumbers = value;
			}
		}
	}
}
