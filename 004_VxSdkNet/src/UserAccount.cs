/*
 * Wraps a native user-account pointer and exposes three flags stored as consecutive bytes at
 * offsets 4, 5 and 6, each read as true when nonzero. Limits comes from a helper in another part
 * of the class. Dispose and the finalizer both end in ReleaseNative.
 */
using System;
using System.Security.Permissions;
using VxSdk;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
	public partial class UserAccount : IDisposable
	{
		internal unsafe VxSdk.IVxUserAccount* _userAccount;

		unsafe
		public UserAccount(VxSdk.IVxUserAccount* vxUserAccount)
		{
			this._userAccount = vxUserAccount;
		}

		~UserAccount()
		{
			this.Dispose(false);
		}

		private void Destroy()
		{
			this.ReleaseNative();
		}
		
		public unsafe bool CanBypassLdap
		{
			
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((byte*)this._userAccount + 4) != 0;
			}
		}
		
		public unsafe bool IsEnabled
		{
			
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Offset 5, one byte after CanBypassLdap. Changing the native layout shifts all
				// three flags together.
				return *(byte*)((byte*)this._userAccount + 5) != 0;
			}
		}
		
		public unsafe bool IsPasswordExpirationDisabled
		{
			
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((byte*)this._userAccount + 6) != 0;
			}
		}
		
		public ResourceLimits Limits
		{
			
			get
			{
				// Calls the helper again on each read rather than caching the result.
				return this._GetLimits();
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
