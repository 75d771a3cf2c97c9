/*
 * Wraps a native database-backup record held by pointer. Scalar fields are read straight from
 * fixed byte offsets, and the backup list and limits come from helper methods in the rest of the
 * partial class. Disposal and Destroy both end in ReleaseNative.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
	public partial class DbBackups : IDisposable
	{
		private void Destroy()
		{
			ReleaseNative();
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches call ReleaseNative, so Dispose(true) and Dispose(false) release the
			// native object the same way.
			if (disposing)
			{
				ReleaseNative();
				return;
			}
			this.ReleaseNative();
		}

		internal unsafe VxSdk.IVxDbBackups* _dbBackups;

		public unsafe DbBackups(VxSdk.IVxDbBackups* vxDbBackups)
		{
			this._dbBackups = vxDbBackups;
		}

		// Dispose() calls Dispose(true)
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		public unsafe int BackupInterval
		{
			get
			{
				// BackupInterval at 592 and MaxBackupsToKeep at 596 are consecutive ints. Every
				// offset here must match the native layout, or the reads return unrelated bytes.
				return *(int*)((byte*)this._dbBackups + 592);
			}
		}
		public unsafe string BackupPath
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._dbBackups + 13));
			}
		}
		public unsafe string BackupPathUsername
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._dbBackups + 525));
			}
		}
		public unsafe DateTime BackupTime
		{
			get
			{
				return Structs.FromVxSdkTime((sbyte*)((byte*)this._dbBackups + 4));
			}
		}
		public List<DbBackup> DatabaseBackups
		{
			get
			{
				return this._GetDatabaseBackups();
			}
		}
		public ResourceLimits Limits
		{
			get
			{
				return this._GetLimits();
			}
		}
		public unsafe int MaxBackupsToKeep
		{
			get
			{
				return *(int*)((byte*)this._dbBackups + 596);
			}
		}
	}
}
