/*
 * Wraps a native map-marker pointer and exposes its text fields, position and direction. These are
 * read at fixed offsets in the native struct. The linked data source, drawings and limits come
 * from helper methods in other parts of the class. Dispose and the finalizer both end in
 * ReleaseNative.
 */
using System;
using System.Security.Permissions;
using VxSdk;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
	public partial class Marker : IDisposable
	{
		internal unsafe VxSdk.IVxMarker* _marker;


		unsafe
		public Marker(VxSdk.IVxMarker* vxMarker)
		{
			this._marker = vxMarker;
		}

		~Marker()
		{
			this.Dispose(false);
		}

		private void Destroy()
		{
			this.ReleaseNative();
		}

		public DataSource AssociatedDataSource
		{
			
			get
			{
				// Resolved through a helper on each read. AssociatedResourceType, read directly at
				// offset 208, tells which kind of resource the marker is tied to.
				return this._GetAssociatedDataSource();
			}
		}
		
		public Drawing AssociatedDrawing
		{
			get
			{
				// AssociatedDrawing and Drawing both return a Drawing, but they go through
				// different helpers, _GetAssociatedDrawing and _GetDrawing.
				return this._GetAssociatedDrawing();
			}
		}
		
		public unsafe ResourceRef.ResourceType AssociatedResourceType
		{
			get
			{
				// The native int at 208 is cast straight to ResourceRef.ResourceType, so its
				// numbering must match the native values.
				return (ResourceRef.ResourceType)(*(int*)((byte*)this._marker + 208));
			}
		}
		
		public unsafe float Direction
		{
			get
			{
				// Direction, X and Y are 4-byte floats at 196, 200 and 204. They follow the three
				// 64-byte text fields at 4, 68 and 132.
				return *(float*)((byte*)this._marker + 196);
			}
		}
		
		public Drawing Drawing
		{
			get
			{
				return this._GetDrawing();
			}
		}
		
		public unsafe string Id
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._marker + 4));
			}
		}
		
		public unsafe string LayerName
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._marker + 68));
			}
		}
		
		public ResourceLimits Limits
		{
			get
			{
				return this._GetLimits();
			}
		}
		
		public unsafe string Name
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._marker + 132));
			}
		}
		
		public unsafe float X
		{
			get
			{
				return *(float*)((byte*)this._marker + 200);
			}
		}
		
		public unsafe float Y
		{
			get
			{
				return *(float*)((byte*)this._marker + 204);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// Both branches call ReleaseNative.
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
