/*
 * Wraps a native export stream behind a pointer. Progress, time left and state are read straight
 * from fixed byte offsets, and the clips come from _GetStreamClips in the rest of the partial
 * class. Every release path calls ReleaseNative.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
	public partial class ExportStream : IDisposable
	{
		/// <summary>
		/// Values count up from Unknown = 0, so a native 4 in the int at offset 20 reads as Ready.
		/// </summary>
		public enum States
		{
			Unknown,
			Failed,
			NeedsPreparation,
			Preparing,
			Ready
		}

		public enum StateReasons
		{
			Unknown,
			ExportDataUnretrievable,
			ExportTempStorageFull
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

		internal unsafe VxSdk.IVxExportStream* _exportStream;

		public unsafe ExportStream(VxSdk.IVxExportStream* vxExportStream)
		{
			this._exportStream = vxExportStream;
		}

		// Dispose() calls Dispose(true)
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		public List<ExportStreamClip> ExportStreamClips
		{
			get
			{
				return _GetStreamClips();
			}
		}
		public unsafe float PercentComplete
		{
			get
			{
				// The numeric fields lie at offsets 4, 12, 20 and 24. Each is read as raw bytes
				// reinterpreted as its property's type.
				return *(float*)((byte*)this._exportStream + 4);
			}
		}
		public unsafe int SecondsRemaining
		{
			get
			{
				return *(int*)((byte*)this._exportStream + 12);
			}
		}
		public unsafe ExportStream.States Status
		{
			get
			{
				return (ExportStream.States)(*(int*)((byte*)this._exportStream + 20));
			}
		}
		public unsafe ExportStream.StateReasons StatusReason
		{
			get
			{
				return (ExportStream.StateReasons)(*(int*)((byte*)this._exportStream + 24));
			}
		}
	}
}
