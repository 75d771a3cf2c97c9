/*
 * Wraps one native license feature behind a pointer and reads its ids, dates, counts and pending
 * flag from fixed byte offsets. CommissionedDevices fetches devices through GetCommissionedDevices
 * in the rest of the partial class. Every release path calls ReleaseNative.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
	public partial class LicenseFeature : IDisposable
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

		internal unsafe VxSdk.IVxLicenseFeature* _licenseFeature;

		public unsafe LicenseFeature(VxSdk.IVxLicenseFeature* vxLicenseFeature)
		{
			checked
			{
				this._licenseFeature = vxLicenseFeature;
			}
		}

		// Dispose() calls Dispose(true)
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		public unsafe string ActivationId
		{
			get
			{
				// The string and time fields follow the one-byte flag at offset 4 in 64-byte
				// steps: 5, 69, 133, 197, 261, 325.
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._licenseFeature + 5));
			}
		}
		public List<Device> CommissionedDevices
		{
			get
			{
				// Each read calls GetCommissionedDevices again with a null argument.
				return GetCommissionedDevices(null);
			}
		}
		public unsafe int Count
		{
			get
			{
				// Count at 392 and Used at 396 are independent ints. Nothing here checks that Used
				// stays within Count.
				return *(int*)((byte*)this._licenseFeature + 392);
			}
		}
		public unsafe DateTime Expiration
		{
			get
			{
				return Structs.FromVxSdkTime((sbyte*)((byte*)this._licenseFeature + 69));
			}
		}
		public unsafe string Id
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._licenseFeature + 133));
			}
		}
		public unsafe DateTime Installation
		{
			get
			{
				return Structs.FromVxSdkTime((sbyte*)((byte*)this._licenseFeature + 197));
			}
		}
		public unsafe bool IsPending
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((byte*)this._licenseFeature + 4) != 0;
			}
		}
		public unsafe string Name
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._licenseFeature + 261));
			}
		}
		public unsafe int Used
		{
			get
			{
				return *(int*)((byte*)this._licenseFeature + 396);
			}
		}
		public unsafe string Version
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._licenseFeature + 325));
			}
		}
	}
}
