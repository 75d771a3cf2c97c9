/*
 * Wraps a native event record behind a pointer and reads each field from a fixed byte offset.
 * Strings go through Strings.FromUnsignedFixedBuffer, times through Structs.FromVxSdkTime, flags
 * are read as single bytes, and the ack state is an int cast to AckStates. Related devices, the
 * situation and the properties come from underscore helpers in the rest of the partial class.
 * Every release path calls ReleaseNative.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
	public partial class Event : IDisposable
	{
		/// <summary>
		/// Values run in declared order from Unknown = 0 to Silenced = 5, so the native int at
		/// offset 2004 maps by position. For example, 2 becomes Acked.
		/// </summary>
		public enum AckStates
		{
			Unknown,
			AckNeeded,
			Acked,
			AutoAcked,
			NoAckNeeded,
			Silenced
		}

		private void Destroy()
		{
			ReleaseNative();
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches call ReleaseNative, so managed and unmanaged disposal behave the same.
			if (disposing)
			{
				ReleaseNative();
				return;
			}
			this.ReleaseNative();
		}

		internal unsafe VxSdk.IVxEvent* _event;

		public unsafe Event(VxSdk.IVxEvent* vxEvent)
		{
			this._event = vxEvent;
		}

		// Dispose() calls Dispose(true)
		public void Dispose()
		{
			// Dispose(true) runs first, then GC.SuppressFinalize stops the runtime from calling
			// the finalizer for this object.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		public unsafe string AckClientId
		{
			get
			{
				// The next string field, AckClientName, begins 64 bytes later at offset 70 (70 -
				// 6).
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._event + 6));
			}
		}
		public unsafe string AckClientName
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._event + 70));
			}
		}
		public unsafe Event.AckStates AckState
		{
			get
			{
				// An int outside 0..5 still casts without error and gives an unnamed AckStates
				// value.
				return (Event.AckStates)(*(int*)((byte*)this._event + 2004));
			}
		}
		public unsafe DateTime AckTime
		{
			get
			{
				return Structs.FromVxSdkTime((sbyte*)((byte*)this._event + 326));
			}
		}
		public unsafe string AckUserName
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._event + 582));
			}
		}
		public Device GeneratorDevice
		{
			get
			{
				return this._GetGeneratorDevice();
			}
		}
		public unsafe string GeneratorDeviceId
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._event + 838));
			}
		}
		public unsafe string GeneratorDeviceName
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._event + 902));
			}
		}
		public unsafe string Id
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._event + 1158));
			}
		}
		public unsafe bool IsInitial
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Any nonzero byte counts as true, not only 1.
				return *(byte*)((byte*)this._event + 4) != 0;
			}
		}
		public List<KeyValuePair<string, string>> Properties
		{
			get
			{
				return _GetProperties();
			}
		}
		public unsafe ushort Severity
		{
			get
			{
				// Severity is a two-byte ushort at 2000. It sits between Wakeup at 1996 and
				// AckState at 2004.
				return *(ushort*)((byte*)this._event + 2000);
			}
		}
		public unsafe bool ShouldAudiblyNotify
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((byte*)this._event + 5) != 0;
			}
		}
		public Situation Situation
		{
			get
			{
				return this._GetSituation();
			}
		}
		public unsafe string SituationName
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._event + 1222));
			}
		}
		public unsafe string SituationType
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._event + 1350));
			}
		}
		public unsafe string SourceClientId
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._event + 1478));
			}
		}
		public Device SourceDevice
		{
			get
			{
				return this._GetSourceDevice();
			}
		}
		public unsafe string SourceDeviceId
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._event + 1542));
			}
		}
		public unsafe string SourceDeviceName
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._event + 1606));
			}
		}
		public unsafe string SourceUserName
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._event + 1862));
			}
		}
		public unsafe DateTime Time
		{
			get
			{
				return Structs.FromVxSdkTime((sbyte*)((byte*)this._event + 1926));
			}
		}
		public unsafe int Wakeup
		{
			get
			{
				return *(int*)((byte*)this._event + 1996);
			}
		}
	}
}
