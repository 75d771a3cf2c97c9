/*
 * Wraps a native tag pointer, reading its folder flag, Id, Name and OwnerName at fixed offsets.
 * Limits, linked resources, Parent and Owner come from helper methods in other parts of the class.
 * Dispose and the finalizer both end in ReleaseNative.
 */
using System;
using System.Security.Permissions;
using VxSdk;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;

namespace VxSdkNet
{
	public partial class Tag : IDisposable
	{
		internal unsafe VxSdk.IVxTag* _tag;
		unsafe
		public Tag(VxSdk.IVxTag* vxTag)
		{
			this._tag = vxTag;
		}

		~Tag()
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
				// The flag at 4 takes one byte, so Id, Name and OwnerName start at 5, 69 and 133,
				// each 64 bytes apart.
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._tag + 5));
			}
		}

		public unsafe bool IsFolder
		{
			
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Any nonzero byte counts as true.
				return *(byte*)((byte*)this._tag + 4) != 0;
			}
		}
		
		public ResourceLimits Limits
		{
			get
			{
				return this._GetLimits();
			}
		}
		
		public List<DataSource> LinkedDataSources
		{
			get
			{
				// Passes null to the getter and calls it again on each read.
				return this.GetLinkedDataSources(null);
			}
		}
		
		public List<Device> LinkedDevices
		{
			get
			{
				return this.GetLinkedDevices(null);
			}
		}
		
		public unsafe string Name
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._tag + 69));
			}
		}
		
		public Tag Parent
		{
			get
			{
				// Returns another Tag wrapper from _GetParent on each read.
				return this._GetParent();
			}
		}
		
		public User Owner
		{
			get
			{
				// Owner resolves a User through a helper, while OwnerName below only reads the
				// text at offset 133.
				return this._GetOwner();
			}
		}
		
		public unsafe string OwnerName
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._tag + 133));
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
