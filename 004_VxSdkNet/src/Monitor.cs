/*
 * Wraps a native monitor behind a pointer. Identity, layout, numbering and sync settings are read
 * from fixed byte offsets, while available layouts, host device and cells come from helper methods
 * in the rest of the partial class. Layout is the only writable property, and its setter hands the
 * new value to the native SetLayout. Every release path calls ReleaseNative.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
	public partial class Monitor : IDisposable
	{
		/// <summary>
		/// Values are positional, from CellLayout1x1 = 0 to MonitorWall = 20. Both the getter and
		/// SetLayout rely on that numbering, so inserting or reordering members shifts every later
		/// value.
		/// </summary>
		public enum Layouts
		{
			CellLayout1x1,
			CellLayout1x2,
			CellLayout2x1,
			CellLayout2x2,
			CellLayout2x3,
			CellLayout3x2,
			CellLayout3x3,
			CellLayout4x3,
			CellLayout4x4,
			CellLayout5x5,
			CellLayout1plus12,
			CellLayout2plus8,
			CellLayout3plus4,
			CellLayout1plus5,
			CellLayout1plus7,
			CellLayout12plus1,
			CellLayout8plus2,
			CellLayout1plus1plus4,
			CellLayout1plus4tall,
			CellLayout1plus4wide,
			MonitorWall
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

		internal unsafe VxSdk.IVxMonitor* _monitor;

		public unsafe Monitor(VxSdk.IVxMonitor* vxMonitor)
		{
			this._monitor = vxMonitor;
		}

		// Dispose() calls Dispose(true)
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		public List<Monitor.Layouts> AvailableLayouts
		{
			get
			{
				return this._GetAvailableLayouts();
			}
		}
		public Device HostDevice
		{
			get
			{
				return this._GetHostDevice();
			}
		}
		public unsafe string Id
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._monitor + 4));
			}
		}
		public unsafe Monitor.Layouts Layout
		{
			get
			{
				return (Monitor.Layouts)(*(int*)((byte*)this._monitor + 272));
			}
			set
			{
				// The enum is passed as its int; for example, CellLayout2x2 becomes 3.
				this._monitor->SetLayout((int)value);
			}
		}
		public unsafe int MaximizedCell
		{
			get
			{
				return *(int*)((byte*)this._monitor + 260);
			}
		}
		public List<MonitorCell> MonitorCells
		{
			get
			{
				return this._GetMonitorCells();
			}
		}
		public unsafe string Name
		{
			get
			{
				return Strings.FromUnsignedFixedBuffer((sbyte*)((byte*)this._monitor + 68));
			}
		}
		public unsafe int Number
		{
			get
			{
				return *(int*)((byte*)this._monitor + 264);
			}
		}
		public unsafe float SyncSpeed
		{
			get
			{
				// SyncSpeed is a float at 268, between Number at 264 and Layout at 272.
				return *(float*)((byte*)this._monitor + 268);
			}
		}
		public unsafe DateTime SyncTime
		{
			get
			{
				return Structs.FromVxSdkTime((sbyte*)((byte*)this._monitor + 132));
			}
		}
		public unsafe DateTime SyncTimeAnchor
		{
			get
			{
				return Structs.FromVxSdkTime((sbyte*)((byte*)this._monitor + 196));
			}
		}
	}
}
