/*
 * Wraps a native data-object pointer and exposes its fields as properties. ClientType, Id and
 * OwnerName are read straight from fixed offsets in the native struct. Data, Limits and Owner go
 * through helper methods in other parts of the class. Both explicit Dispose and the finalizer end
 * in ReleaseNative.
 */
using System;
using System.Security.Permissions;
using VxSdk;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
	public partial class DataObject : IDisposable
	{
		/// <summary>
		/// Stored as given, with no null check. Each offset getter dereferences it on every read,
		/// so a value reflects the native memory at that moment.
		/// </summary>
		internal unsafe VxSdk.IVxDataObject* _dataObject;


		unsafe
		public DataObject(VxSdk.IVxDataObject* vxDataObject)
		{
			this._dataObject = vxDataObject;
		}

		~DataObject()
		{
			this.Dispose(false);
		}

		private void Destroy()
		{
			this.ReleaseNative();
		}

		public string Data
		{
			
			get
			{
				return this._GetData();
			}
			
			set
			{
				this._SetData(value);
			}
		}

		public unsafe string ClientType
		{
			
			get
			{
				// ClientType, Id and OwnerName start at 4, 68 and 132, so each text field starts
				// 64 bytes after the one before it.
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._dataObject + 4));
			}
		}
		
		public unsafe string Id
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._dataObject + 68));
			}
		}
		
		public ResourceLimits Limits
		{
			get
			{
				return this._GetLimits();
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
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._dataObject + 132));
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches call ReleaseNative, so the flag does not change what is released.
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
			// Stops the finalizer from running later and reaching ReleaseNative a second time
			// through Dispose(false).
			GC.SuppressFinalize(this);
		}
	}
}
