/*
 * Wraps one native monitor cell behind a pointer and reads crop, position, rotation, playback and
 * overlay fields from fixed byte offsets. DataSourceId and Time also have setters that pass the
 * new value to the native SetDataSource and SetTime. Their getters still read the struct directly.
 * Every release path calls ReleaseNative.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
	public partial class MonitorCell : IDisposable
	{
		/// <summary>
		/// Unknown is 0 and the rotations follow as 1 to 4, so a native 3 in the int at offset 1188
		/// reads as Rotate180.
		/// </summary>
		public enum RotationType
		{
			Unknown,
			Rotate0,
			Rotate90,
			Rotate180,
			Rotate270
		}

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

		internal unsafe VxSdk.IVxMonitorCell* _monitorCell;

		public unsafe MonitorCell(VxSdk.IVxMonitorCell* vxMonitorCell)
		{
			this._monitorCell = vxMonitorCell;
		}

		// Dispose() calls Dispose(true)
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		public unsafe float CropHeight
		{
			get
			{
				return *(float*)((byte*)this._monitorCell + 1160);
			}
		}
		public unsafe float CropWidth
		{
			get
			{
				return *(float*)((byte*)this._monitorCell + 1164);
			}
		}
		public unsafe string DataSourceId
		{
			get
			{
				// Offset 7 follows the three flag bytes at 4, 5 and 6.
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._monitorCell + 7));
			}
			set
			{
				// The string goes to SetDataSource unchanged; this property does no check for null
				// or empty values.
				this._monitorCell->SetDataSource(value);
			}
		}
		public unsafe int Index
		{
			get
			{
				return *(int*)((byte*)this._monitorCell + 1172);
			}
		}
		public unsafe bool IsAnalyticsOverlayEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((byte*)this._monitorCell + 4) != 0;
			}
		}
		public unsafe bool IsInSync
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((byte*)this._monitorCell + 5) != 0;
			}
		}
		public unsafe bool IsStatisticsOverlayEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((byte*)this._monitorCell + 6) != 0;
			}
		}
		public unsafe int LocationX
		{
			get
			{
				// LocationX, LocationY and LocationZ are consecutive ints at 1176, 1180 and 1184.
				return *(int*)((byte*)this._monitorCell + 1176);
			}
		}
		public unsafe int LocationY
		{
			get
			{
				return *(int*)((byte*)this._monitorCell + 1180);
			}
		}
		public unsafe int LocationZ
		{
			get
			{
				return *(int*)((byte*)this._monitorCell + 1184);
			}
		}
		public unsafe MonitorCell.RotationType Rotation
		{
			get
			{
				return (MonitorCell.RotationType)(*(int*)((byte*)this._monitorCell + 1188));
			}
		}
		public unsafe float Speed
		{
			get
			{
				return *(float*)((byte*)this._monitorCell + 1168);
			}
		}
		public unsafe DateTime Time
		{
			get
			{
				return Structs.FromVxSdkTime((sbyte*)((byte*)this._monitorCell + 1031));
			}
			set
			{
				// The DateTime passes to SetTime as is; TimeAnchor has no setter here.
				this._monitorCell->SetTime(value);
			}
		}
		public unsafe DateTime TimeAnchor
		{
			get
			{
				return Structs.FromVxSdkTime((sbyte*)((byte*)this._monitorCell + 1095));
			}
		}
	}
}
