/*
 * Wraps a native resource-lock pointer and exposes its Id and Owner as strings read at offsets 4
 * and 68, 64 bytes apart. Owner here is a text field, not a User object. Dispose and the finalizer
 * both end in ReleaseNative.
 */
using System;
using System.Security.Permissions;
using VxSdk;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
	public partial class ResourceLock : IDisposable
	{
		internal unsafe VxSdk.IVxResourceLock* _resourceLock;

		unsafe
		public ResourceLock(VxSdk.IVxResourceLock* vxResourceLock)
		{
			this._resourceLock = vxResourceLock;
		}

		~ResourceLock()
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
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._resourceLock + 4));
			}
		}
		
		public unsafe string Owner
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._resourceLock + 68));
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
