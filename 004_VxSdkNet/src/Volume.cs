/*
 * Wraps a native storage-volume pointer and exposes its flags, text fields and numeric sizes from
 * fixed offsets. Limits and VolumeGroup come from helper methods in other parts of the class.
 * Dispose and the finalizer both end in ReleaseNative.
 */
using System;
using System.Security.Permissions;
using VxSdk;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
	public partial class Volume : IDisposable
	{
		internal unsafe VxSdk.IVxVolume* _volume;


		unsafe
		public Volume(VxSdk.IVxVolume* vxVolume)
		{
			this._volume = vxVolume;
		}

		~Volume()
		{
			this.Dispose(false);
		}

		private void Destroy()
		{
			this.ReleaseNative();
		}

		
		public unsafe float Buffer
		{
			get
			{
				// A 4-byte float at 712, followed by the Total and Used ints at 716 and 720.
				return *(float*)((byte*)this._volume + 712);
			}
		}

		
		public unsafe string Domain
		{
			get
			{
				// Two one-byte flags at 4 and 5 push the text fields to 6, 70, 134 and 646. Path
				// at 134 therefore spans 512 bytes, while the others are 64 apart.
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._volume + 6));
			}
		}

		
		public unsafe string Id
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._volume + 70));
			}
		}


		public unsafe bool IsBandwidthReserved
		{
			
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Any nonzero byte counts as true. IsOnline reads the next byte, at offset 5.
				return *(byte*)((byte*)this._volume + 4) != 0;
			}
		}

		public unsafe bool IsOnline
		{
			
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((byte*)this._volume + 5) != 0;
			}
		}

		public ResourceLimits Limits
		{
			
			get
			{
				return this._GetLimits();
			}
		}

		
		public unsafe string Path
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._volume + 134));
			}
		}

		
		public unsafe int Total
		{
			get
			{
				// Read as a signed 4-byte int, so values above 2147483647 in the native field
				// would appear negative.
				return *(int*)((byte*)this._volume + 716);
			}
		}

		
		public unsafe int Used
		{
			get
			{
				return *(int*)((byte*)this._volume + 720);
			}
		}

		public unsafe string Username
		{
			
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._volume + 646));
			}
		}

		public VolumeGroup VolumeGroup
		{
			
			get
			{
				// Resolved through _GetVolumeGroup on every read.
				return this._GetVolumeGroup();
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
