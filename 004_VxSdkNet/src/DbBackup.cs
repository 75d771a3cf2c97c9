/*
 * Wraps a native database-backup pointer and exposes its times, id and status as read-only
 * properties. Every property reads directly at a fixed offset in the native struct. Dates go
 * through NativeConvert, and status codes are cast from 4-byte ints. Explicit Dispose and the
 * finalizer both end in ReleaseNative.
 */
using System;
using System.Security.Permissions;
using VxSdk;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
	public partial class DbBackup : IDisposable
	{
		internal unsafe VxSdk.IVxDbBackup* _dbBackup;
		unsafe
		public DbBackup(VxSdk.IVxDbBackup* vxDbBackup)
		{
			this._dbBackup = vxDbBackup;
		}

		~DbBackup()
		{
			this.Dispose(false);
		}

		private void Destroy()
		{
			this.ReleaseNative();
		}
		
		/// <summary>
		/// Cast from the native int at offset 196, so the member order sets the numbering: 0 is
		/// Unknown and 4 is Successful. An int outside 0..4 yields an unnamed enum value, not an
		/// exception.
		/// </summary>
		public enum BackupStatus
		{
			Unknown,
			Failed,
			Halted,
			InProgress,
			Successful
		}

		/// <summary>
		/// Numbered 0..5 by position and cast from the int at offset 200. Reordering members
		/// changes which reason a stored value maps to.
		/// </summary>
		public enum BackupStatusReason
		{
			Unknown,
			BackupStorageFull,
			BackupStorageUnauthenticated,
			BackupStorageUnavailable,
			ShadowCopyCreationFailure,
			ShadowCopyMountFailure
		}
		
		public unsafe DateTime Completed
		{
			get
			{
				// Completed, Id and Initiated sit at 4, 68 and 132, 64 bytes apart. The two status
				// ints follow at 196 and 200.
				return NativeConvert.ToManagedDateTime((sbyte*)((byte*)this._dbBackup + 4));
			}
		}
		
		public unsafe string Id
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._dbBackup + 68));
			}
		}
		
		public unsafe DateTime Initiated
		{
			get
			{
				return NativeConvert.ToManagedDateTime((sbyte*)((byte*)this._dbBackup + 132));
			}
		}
		
		
		public unsafe BackupStatus Status
		{
			get
			{
				return (BackupStatus)(*(int*)((byte*)this._dbBackup + 196));
			}
		}
		
		public unsafe BackupStatusReason StatusReason
		{
			get
			{
				return (BackupStatusReason)(*(int*)((byte*)this._dbBackup + 200));
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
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
			// After an explicit Dispose the finalizer is skipped, so ReleaseNative is not reached
			// again through ~DbBackup.
			GC.SuppressFinalize(this);
		}
	}
}
