/*
 * Wraps a native user pointer and exposes the user's profile text and password expiry from fixed
 * offsets. The account, its state, limits, data objects, roles and tags come from helper methods
 * in other parts of the class. Dispose and the finalizer both end in ReleaseNative.
 */
using System;
using System.Security.Permissions;
using VxSdk;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;

namespace VxSdkNet
{
	public partial class User : IDisposable
	{
		internal unsafe VxSdk.IVxUser* _user;

		unsafe
		public User(VxSdk.IVxUser* vxUser)
		{
			this._user = vxUser;
		}

		~User()
		{
			this.Dispose(false);
		}

		private void Destroy()
		{
			this.ReleaseNative();
		}

		/// <summary>
		/// Numbered by position from Home at 0 to WorkFax at 6.
		/// </summary>
		public enum PhoneType
		{
			Home,
			HomeFax,
			Mobile,
			Other,
			Pager,
			Work,
			WorkFax
		}

		public UserAccount Account
		{
			get
			{
				// Account returns a UserAccount wrapper, while AccountState returns a bool from a
				// separate helper. Each runs again on every read.
				return this._GetUserAccount();
			}
		}

		public bool AccountState
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this._GetAccountState();
			}
		}

		public List<DataObject> DataObjects
		{
			get
			{
				return this.GetDataObjects(null);
			}
		}
		
		public unsafe string Domain
		{
			get
			{
				// Most text fields are 64 bytes apart, but not all: Email at 68 runs to EmployeeId
				// at 324 (256 bytes), and Note at 644 runs to PasswordExpiration at 1668 (1024
				// bytes).
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._user + 4));
			}
		}
		
		public unsafe string Email
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._user + 68));
			}
		}
		
		public unsafe string EmployeeId
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._user + 324));
			}
		}
		
		public unsafe string FirstName
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._user + 388));
			}
		}
		
		public unsafe string Id
		{
			get
			{
				// The text fields run Domain 4, Email 68, EmployeeId 324, FirstName 388, Id 452,
				// LastName 516, Name 580 and Note 644. Id is not the first field here.
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._user + 452));
			}
		}
		
		public unsafe string LastName
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._user + 516));
			}
		}
		
		public ResourceLimits Limits
		{
			get
			{
				return this._GetLimits();
			}
		}
		
		public unsafe string Name
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._user + 580));
			}
		}
		
		public unsafe string Note
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._user + 644));
			}
		}
		
		public unsafe DateTime PasswordExpiration
		{
			get
			{
				return NativeConvert.ToManagedDateTime((sbyte*)((byte*)this._user + 1668));
			}
		}
		
		public List<Role> Roles
		{
			get
			{
				// GetRoles, GetTags and GetDataObjects are called with null on every read.
				return this.GetRoles(null);
			}
		}
		
		public List<Tag> Tags
		{
			get
			{
				return this.GetTags(null);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// Both branches call ReleaseNative.
				this.ReleaseNative();
			}
			else
			{
				this.ReleaseNative();
			}
		}
		
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
