/*
 * Wraps a native export clip pointer and exposes its data source ID as a managed string.
 */
using System;

namespace VxSdkNet
{
	public class ExportClip
	{
		public unsafe ExportClip(VxSdk.IVxExportClip* vxClip)
		{
			_exportClip = vxClip;
		}
		/// <summary>
		/// Reads from the first byte of the native clip structure; GC.KeepAlive keeps this wrapper
		/// reachable until that read ends.
		/// </summary>
		public unsafe string DataSourceId {get { string result = Strings.FromUnsignedFixedBuffer((sbyte*)_exportClip); GC.KeepAlive(this); return result; } }
		internal unsafe VxSdk.IVxExportClip* _exportClip;
	}
}
