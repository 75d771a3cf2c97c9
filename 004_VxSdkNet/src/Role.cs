/*
 * Wraps a native role pointer, reading its read-only flag, Id and Name at fixed offsets. Limits,
 * Privileges and Users come from helper methods in other parts of the class. Dispose and the
 * finalizer both end in ReleaseNative.
 */
using System;
using System.Security.Permissions;
using VxSdk;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;

namespace VxSdkNet
{
	public partial class Role : IDisposable
	{
		internal unsafe VxSdk.IVxRole* _role;

		unsafe
		public Role(VxSdk.IVxRole* vxRole)
		{
			this._role = vxRole;
		}

		~Role()
		{
			this.Dispose(false);
		}

		private void Destroy()
		{
			this.ReleaseNative();
		}

		public unsafe string Id
		{
			get
			{
				// Id at 5 and Name at 69 sit 64 bytes apart, after the one-byte flag at 4.
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._role + 5));
			}
		}
		
		public unsafe bool IsReadOnly
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Any nonzero byte at offset 4 reads as true.
				return *(byte*)((byte*)this._role + 4) != 0;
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
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._role + 69));
			}
		}
		
		public List<Privilege> Privileges
		{
			get
			{
				// Privileges takes no argument, while Users passes null to GetUsers. Both run
				// again on every read.
				return this._GetPrivileges();
			}
		}
		
		public List<User> Users
		{
			get
			{
				return this.GetUsers(null);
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
