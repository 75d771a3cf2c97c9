/*
 * Wraps a native drawing pointer and exposes its flags, colours, text fields and provider by
 * reading fixed offsets in the native struct. Limits and Markers are built by helper methods in
 * other parts of the class. Dispose and the finalizer both end in ReleaseNative.
 */
using System;
using System.Security.Permissions;
using VxSdk;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;

namespace VxSdkNet
{
	public partial class Drawing : IDisposable
	{
		internal unsafe VxSdk.IVxDrawing* _drawing;

		unsafe
		public Drawing(VxSdk.IVxDrawing* vxDrawing)
		{
			this._drawing = vxDrawing;
		}

		~Drawing()
		{
			this.Dispose(false);
		}

		private void Destroy()
		{
			this.ReleaseNative();
		}

		/// <summary>
		/// Cast from the int at offset 276, numbered by position: 0 Unknown, 1 Esri, 2 Serenity.
		/// Any other int gives an unnamed value.
		/// </summary>
		public enum DrawingProvider
		{
			Unknown,
			Esri,
			Serenity
		}

		public unsafe uint BackgroundColor
		{
			get
			{
				// The 4-byte int is reinterpreted as unsigned, so a stored -1 reads as 4294967295.
				// Bit patterns such as packed colour channels survive unchanged.
				return (uint)(*(int*)((byte*)this._drawing + 264));
			}
		}

		public unsafe uint CameraNumberColor
		{
			get
			{
				return (uint)(*(int*)((byte*)this._drawing + 268));
			}
		}

		public unsafe string Id
		{
			get
			{
				// The one-byte flag at offset 4 pushes the text fields to odd offsets: Id at 5,
				// LastModified at 69, MimeType at 133 and Name at 197, each 64 bytes apart. The
				// int fields start later at 264.
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._drawing + 5));
			}
		}

		public unsafe DateTime LastModified
		{
			get
			{
				return NativeConvert.ToManagedDateTime((sbyte*)((byte*)this._drawing + 69));
			}
		}
		
		public ResourceLimits Limits
		{
			get
			{
				return this._GetLimits();
			}
		}
		
		public List<Marker> Markers
		{
			get
			{
				// GetMarkers(null) runs on every read, so read the property once and keep the list
				// rather than reading it inside a loop.
				return this.GetMarkers(null);
			}
		}
		
		public unsafe int MarkerSize
		{
			get
			{
				return *(int*)((byte*)this._drawing + 272);
			}
		}

		public unsafe string Name
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._drawing + 197));
			}
		}
		public unsafe string MimeType
		{
			get
			{
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._drawing + 133));
			}
		}

		public unsafe DrawingProvider Provider
		{
			get
			{
				return (DrawingProvider)(*(int*)((byte*)this._drawing + 276));
			}
		}

		public unsafe bool ShowCameraNumbers
		{
			
			[return : MarshalAs(UnmanagedType.U1)]
			get
			{
				// Any nonzero byte counts as true. The U1 marshalling on the getter keeps the
				// result a one-byte bool.
				return *(byte*)((byte*)this._drawing + 4) != 0;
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
