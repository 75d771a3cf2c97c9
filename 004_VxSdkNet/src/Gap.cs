/*
 * Wraps a native recording-gap pointer and exposes its source and storage ids, time span, filler
 * status and reason. Ids, times and status codes are read at fixed offsets. DataSource,
 * DataStorage and ReasonData are produced by helper methods in other parts of the class. Dispose
 * and the finalizer both end in ReleaseNative.
 */
using System;
using System.Security.Permissions;
using VxSdk;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;

namespace VxSdkNet
{
	public partial class Gap : IDisposable
	{
		internal unsafe VxSdk.IVxGap* _gap;
		unsafe
		public Gap(VxSdk.IVxGap* vxGap)
		{
			this._gap = vxGap;
		}

		~Gap()
		{
			this.Dispose(false);
		}

		private void Destroy()
		{
			this.ReleaseNative();
		}
		
		/// <summary>
		/// Cast from the int at offset 1224, numbered 0..4 by position.
		/// </summary>
		public enum GapFillerStatus
		{
			Unknown,
			Disabled,
			Failed,
			Pending,
			Unavailable
		}

		/// <summary>
		/// Cast from the int at offset 1228, numbered 0..8 by position. A stored 9, for example,
		/// gives an unnamed GapReasons value.
		/// </summary>
		public enum GapReasons
		{
			Unknown,
			CameraOffline,
			NotSupported,
			StorageOffline,
			StreamLoss,
			StreamSourceChanged,
			TimeJump,
			TransportChanged,
			WriteError
		}

		public DataSource DataSource
		{
			get
			{
				// Each read calls the helper again. DataSourceId gives the id without going
				// through that helper.
				return this._GetDataSource();
			}
		}
		
		public DataStorage DataStorage
		{
			get
			{
				return this._GetDataStorage();
			}
		}
		
		public unsafe string DataSourceId
		{
			get
			{
				// DataSourceId starts at 4 and the next field at 1028, so this field spans 1024
				// bytes. DataStorageId, EndTime and StartTime follow at 1028, 1092 and 1156, 64
				// bytes apart.
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._gap + 4));
			}
		}
		
		public unsafe string DataStorageId
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._gap + 1028));
			}
		}
		
		public unsafe DateTime EndTime
		{
			get
			{
				return NativeConvert.ToManagedDateTime((sbyte*)((byte*)this._gap + 1092));
			}
		}
		
		public unsafe GapFillerStatus GapFillingStatus
		{
			get
			{
				return (GapFillerStatus)(*(int*)((byte*)this._gap + 1224));
			}
		}
		
		public unsafe GapReasons Reason
		{
			get
			{
				return (GapReasons)(*(int*)((byte*)this._gap + 1228));
			}
		}
		
		public List<KeyValuePair<string, string>> ReasonData
		{
			get
			{
				// The helper is called on every read, so each read yields its own list of
				// key/value pairs.
				return this._GetReasonData();
			}
		}
		
		public unsafe DateTime StartTime
		{
			get
			{
				return NativeConvert.ToManagedDateTime((sbyte*)((byte*)this._gap + 1156));
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches call ReleaseNative.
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
			GC.SuppressFinalize(this);
		}
	}
}
