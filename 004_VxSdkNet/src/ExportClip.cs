/*
 * Reads the fields of a native export clip through a pointer. The data source id sits at the start
 * of the struct, the times go through Structs.FromVxSdkTime, and the id is at offset 1088.
 */
using System;
using VxSdk;

namespace VxSdkNet
{
	public class ExportClip
	{
		internal unsafe VxSdk.IVxExportClip* _exportClip;

		public unsafe ExportClip(VxSdk.IVxExportClip* vxClip)
		{
			this._exportClip = vxClip;
		}
		public unsafe string DataSourceId
		{
			get
			{
				// At offset 0, the pointer itself is the start of the buffer.
				return Strings.FromUnsignedFixedBuffer((sbyte*)this._exportClip);
			}
		}
		public unsafe DateTime EndTime
		{
			get
			{
				return Structs.FromVxSdkTime((sbyte*)((byte*)this._exportClip + 1024));
			}
		}
		public unsafe string Id
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._exportClip + 1088));
			}
		}
		public unsafe DateTime StartTime
		{
			get
			{
				return Structs.FromVxSdkTime((sbyte*)((byte*)this._exportClip + 1152));
			}
		}
	}
}
