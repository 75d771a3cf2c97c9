/*
 * Wraps a native user-info pointer and exposes five text fields, EmployeeId, FirstName, LastName,
 * Name and Note. They are read at offsets 4, 68, 132, 196 and 260, 64 bytes apart. Dispose and the
 * finalizer both end in ReleaseNative.
 */
using System;
using System.Security.Permissions;
using VxSdk;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
	public partial class UserInfo : IDisposable
	{
		internal unsafe VxSdk.IVxUserInfo* _userInfo;
		unsafe
		public UserInfo(VxSdk.IVxUserInfo* vxUserInfo)
		{
			this._userInfo = vxUserInfo;
		}

		~UserInfo()
		{
			this.Dispose(false);
		}

		private void Destroy()
		{
			this.ReleaseNative();
		}
		
		public unsafe string EmployeeId
		{
			get
			{
				// The field address is handed to NativeConvert.ToManagedString. Each read converts
				// again from the native memory.
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._userInfo + 4));
			}
		}
		
		public unsafe string FirstName
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._userInfo + 68));
			}
		}
		
		public unsafe string LastName
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._userInfo + 132));
			}
		}
		
		public unsafe string Name
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._userInfo + 196));
			}
		}
		
		public unsafe string Note
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._userInfo + 260));
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// Both branches call ReleaseNative, whether called from Dispose() or from the
				// finalizer.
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
			// Skips the finalizer after explicit disposal.
			GC.SuppressFinalize(this);
		}
	}
}
