/*
 * Wraps a native manual recording behind a pointer. Its ids, owner name and time are read from
 * fixed byte offsets, and the full DataSource comes from _GetDataSource in the rest of the partial
 * class. Every release path calls ReleaseNative.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
	public partial class ManualRecording : IDisposable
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

		internal unsafe VxSdk.IVxManualRecording* _manualRecording;

		public unsafe ManualRecording(VxSdk.IVxManualRecording* vxManualRecording)
		{
			this._manualRecording = vxManualRecording;
		}

		// Dispose() calls Dispose(true)
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		public DataSource DataSource
		{
			get
			{
				return this._GetDataSource();
			}
		}
		public unsafe string DataSourceId
		{
			get
			{
				// Id begins 1024 bytes after DataSourceId (1028 - 4). The later fields then step
				// by 64: 1028, 1092, 1156.
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._manualRecording + 4));
			}
		}
		public unsafe string Id
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._manualRecording + 1028));
			}
		}
		public unsafe string OwnerName
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._manualRecording + 1092));
			}
		}
		public unsafe DateTime Time
		{
			get
			{
				return Structs.FromVxSdkTime((sbyte*)((byte*)this._manualRecording + 1156));
			}
		}
	}
}
