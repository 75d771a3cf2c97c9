/*
 * Wraps a native situation behind a pointer. Getters read flags, strings and ints from fixed byte
 * offsets. Most setters go through Modify with a lambda that assigns one member, while
 * SnoozeIntervals uses its own get and set helpers. Linked data sources and devices are fetched
 * through calls that pass null, and every release path calls ReleaseNative.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
	public partial class Situation : IDisposable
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

		internal unsafe VxSdk.IVxSituation* _situation;

		public unsafe Situation(VxSdk.IVxSituation* vxSituation)
		{
			this._situation = vxSituation;
		}

		// Dispose() calls Dispose(true)
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		public unsafe int AudibleLoopDelay
		{
			get
			{
				// The ints at 464, 468 and 472 hold AutoAcknowledge, AudibleLoopDelay and
				// AudiblePlayCount in that order. Severity comes further on at 480.
				return *(int*)((byte*)this._situation + 468);
			}
		}
		public unsafe int AudiblePlayCount
		{
			get
			{
				return *(int*)((byte*)this._situation + 472);
			}
		}
		public unsafe int AutoAcknowledge
		{
			get
			{
				return *(int*)((byte*)this._situation + 464);
			}
			set
			{
				// The lambda captures value and sets only AutoAcknowledge; each writable scalar
				// below follows the same pattern.
				this._situation->Modify(s => s.AutoAcknowledge = value);
			}
		}
		public unsafe bool IsAckNeeded
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// The six flag bytes at offsets 4 through 9 hold one property each, starting with
				// IsAckNeeded. Any nonzero byte reads as true.
				return *(byte*)((byte*)this._situation + 4) != 0;
			}
			set
			{
				this._situation->Modify(s => s.IsAckNeeded = value);
			}
		}
		public List<DataSource> LinkedDataSources
		{
			get
			{
				return GetLinkedDataSources(null);
			}
		}
		public List<Device> LinkedDevices
		{
			get
			{
				return GetLinkedDevices(null);
			}
		}
		public unsafe string Name
		{
			get
			{
				// Name starts at 10, right after the last flag byte at 9. The following strings
				// step by 128 and then 64: 10, 138, 202, 266, 330.
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._situation + 10));
			}
			set
			{
				this._situation->Modify(s => s.Name = value);
			}
		}
		public unsafe string ServicePropertyId
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._situation + 138));
			}
		}
		public unsafe string ServiceType
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._situation + 202));
			}
		}
		public unsafe int Severity
		{
			get
			{
				// Severity here is a four-byte int, unlike the two-byte ushort in Event.Severity.
				return *(int*)((byte*)this._situation + 480);
			}
			set
			{
				this._situation->Modify(s => s.Severity = value);
			}
		}
		public unsafe bool ShouldAudiblyNotify
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((byte*)this._situation + 5) != 0;
			}
			set
			{
				this._situation->Modify(s => s.ShouldAudiblyNotify = value);
			}
		}
		public unsafe bool ShouldExpandBanner
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((byte*)this._situation + 6) != 0;
			}
			set
			{
				this._situation->Modify(s => s.ShouldExpandBanner = value);
			}
		}
		public unsafe bool ShouldLog
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((byte*)this._situation + 7) != 0;
			}
			set
			{
				this._situation->Modify(s => s.ShouldLog = value);
			}
		}
		public unsafe bool ShouldNotify
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((byte*)this._situation + 8) != 0;
			}
			set
			{
				this._situation->Modify(s => s.ShouldNotify = value);
			}
		}
		public unsafe bool ShouldPopupBanner
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((byte*)this._situation + 9) != 0;
			}
			set
			{
				this._situation->Modify(s => s.ShouldPopupBanner = value);
			}
		}
		public List<int> SnoozeIntervals
		{
			get
			{
				return this._GetSnoozeIntervals();
			}
			set
			{
				// The whole list goes to _SetSnoozeIntervals instead of through Modify.
				this._SetSnoozeIntervals(value);
			}
		}
		public unsafe string SourceDeviceId
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._situation + 266));
			}
		}
		public unsafe string Type
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._situation + 330));
			}
		}
	}
}
