/*
 * Wraps a native export job behind a pointer. Status, progress, size and naming fields are read
 * straight from fixed byte offsets, while clips, owner and stream come from helper methods in the
 * rest of the partial class. The enum properties cast raw ints from the native struct, so Formats,
 * States and StateReasons must keep the native numbering. Disposal and Destroy both end in
 * ReleaseNative.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
	public partial class Export : IDisposable
	{
		/// <summary>
		/// Unknown is 0 and MkvZip is 1, matching by position the int read at offset 1372.
		/// </summary>
		public enum Formats
		{
			Unknown,
			MkvZip
		}

		/// <summary>
		/// Declared order sets the values: Unknown 0, Exporting 1, Failed 2, Pending 3, Successful
		/// 4. A native 3 therefore reads as Pending.
		/// </summary>
		public enum States
		{
			Unknown,
			Exporting,
			Failed,
			Pending,
			Successful
		}

		public enum StateReasons
		{
			Unknown,
			ExportDataUnretrievable,
			ExportStorageFull,
			ExportStorageUnauthenticated,
			ExportStorageUnavailable
		}

		private void Destroy()
		{
			ReleaseNative();
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Either value of disposing leads to the same ReleaseNative call.
			if (disposing)
			{
				ReleaseNative();
				return;
			}
			this.ReleaseNative();
		}

		internal unsafe VxSdk.IVxExport* _export;

		public unsafe Export(VxSdk.IVxExport* vxExport)
		{
			this._export = vxExport;
		}

		// Dispose() calls Dispose(true)
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		public unsafe DateTime Completed
		{
			get
			{
				return Structs.FromVxSdkTime((sbyte*)((byte*)this._export + 6));
			}
		}
		public unsafe string DataUri
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._export + 70));
			}
		}
		public List<ExportClip> ExportClips
		{
			get
			{
				return _GetClips();
			}
		}
		public unsafe string ExportPath
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._export + 582));
			}
		}
		public unsafe int FileSizeKb
		{
			get
			{
				// FileSizeKb at 1360 and SecondsRemaining at 1364 follow the float PercentComplete
				// at 1352.
				return *(int*)((byte*)this._export + 1360);
			}
		}
		public unsafe Export.Formats Format
		{
			get
			{
				return (Export.Formats)(*(int*)((byte*)this._export + 1372));
			}
		}
		public unsafe string Id
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._export + 1094));
			}
		}
		public unsafe DateTime Initiated
		{
			get
			{
				return Structs.FromVxSdkTime((sbyte*)((byte*)this._export + 1158));
			}
		}
		public unsafe bool IsProtected
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *((byte*)this._export + 4) != 0;
			}
		}
		public unsafe bool IsTrashed
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *((byte*)this._export + 5) != 0;
			}
		}
		public unsafe string Name
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._export + 1222));
			}
		}
		public User Owner
		{
			get
			{
				return this._GetOwner();
			}
		}
		public unsafe string OwnerName
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._export + 1286));
			}
		}
		public unsafe float PercentComplete
		{
			get
			{
				// The float is returned as stored, with no scaling or clamping.
				return *(float*)((byte*)this._export + 1352);
			}
		}
		public unsafe int SecondsRemaining
		{
			get
			{
				return *(int*)((byte*)this._export + 1364);
			}
		}
		public unsafe Export.States Status
		{
			get
			{
				return (Export.States)(*(int*)((byte*)this._export + 1376));
			}
		}
		public unsafe Export.StateReasons StatusReason
		{
			get
			{
				// The cast never fails, so an unlisted native value yields an unnamed StateReasons
				// value rather than an exception.
				return (Export.StateReasons)(*(int*)((byte*)this._export + 1380));
			}
		}
		public ExportStream Stream
		{
			get
			{
				return _GetExportStream();
			}
		}
	}
}
