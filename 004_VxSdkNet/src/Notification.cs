/*
 * Wraps a native notification behind a pointer. Its id is read from byte offset 4, and role ids
 * and roles come from helper methods in the rest of the partial class. Every release path calls
 * ReleaseNative.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
	public partial class Notification : IDisposable
	{
		private void Destroy()
		{
			ReleaseNative();
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseNative();
				return;
			}
			this.ReleaseNative();
		}

		internal unsafe VxSdk.IVxNotification* _notification;

		public unsafe Notification(VxSdk.IVxNotification* vxNotification)
		{
			this._notification = vxNotification;
		}

		// Dispose() calls Dispose(true)
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		public unsafe string Id
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._notification + 4));
			}
		}
		public List<string> RoleIds
		{
			get
			{
				return this._GetRoleIds();
			}
		}
		public List<Role> Roles
		{
			get
			{
				// Calls GetRoles with null on every read, so the list is fetched anew each time
				// rather than held by this object.
				return GetRoles(null);
			}
		}
	}
}
