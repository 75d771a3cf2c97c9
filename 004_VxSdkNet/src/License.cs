/*
 * Wraps a native license record behind a pointer. The company name and system license type come
 * from fixed byte offsets, while features and support info come from helper methods in the rest of
 * the partial class. Every release path calls ReleaseNative.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
	public partial class License : IDisposable
	{
		/// <summary>
		/// Values are Unknown 0, Enterprise 1, Professional 2 and Unlicensed 3. The int at offset
		/// 68 maps by position, so 2 reads as Professional.
		/// </summary>
		public enum SystemLicenseTypes
		{
			Unknown,
			Enterprise,
			Professional,
			Unlicensed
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

		internal unsafe VxSdk.IVxLicense* _license;

		public unsafe License(VxSdk.IVxLicense* vxLicense)
		{
			checked
			{
				this._license = vxLicense;
			}
		}

		// Dispose() calls Dispose(true)
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		public unsafe string CompanyName
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._license + 4));
			}
		}
		public List<LicenseFeature> LicenseFeatures
		{
			get
			{
				return this._GetLicenseFeatures();
			}
		}
		public LicenseSup LicenseSupInfo
		{
			get
			{
				return this._GetLicenseSup();
			}
		}
		public unsafe License.SystemLicenseTypes SystemLicenseType
		{
			get
			{
				return (License.SystemLicenseTypes)(*(int*)((byte*)this._license + 68));
			}
		}
	}
}
