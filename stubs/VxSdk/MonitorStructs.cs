// Stand-in for the native EvroNor SDK, written for this project: monitors, their cells and PTZ
// control, as unmanaged objects at the offsets the VxSdkNet wrapper reads.
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace VxSdk
{
    [StructLayout(LayoutKind.Explicit, Size = 280)]
    public unsafe struct IVxMonitor
    {
        [FieldOffset(0)] public int handle;
        [FieldOffset(4)] public fixed sbyte id[64];
        [FieldOffset(68)] public fixed sbyte name[64];
        [FieldOffset(264)] public int number;
        [FieldOffset(272)] public int layout;

        internal static IVxMonitor* Create(MonitorData data)
        {
            var p = NativeMethods.Create<IVxMonitor>(data);
            p->number = data.Number;
            p->layout = data.Layout;
            NativeMethods.Write(p->id, 64, data.Id);
            NativeMethods.Write(p->name, 64, data.Name);
            return p;
        }

        public IntPtr[] GetMonitorCells()
        {
            var cells = NativeMethods.Owner<MonitorData>(handle).Cells;
            return cells.Select(x => (IntPtr)IVxMonitorCell.Create(x)).ToArray();
        }

        /// <summary>Every layout, from CellLayout1x1 (0) to MonitorWall (20).</summary>
        public int[] GetAvailableLayouts()
        {
            return System.Linq.Enumerable.Range(0, 21).ToArray();
        }

        public IVxDevice* GetHostDevice()
        {
            var data = NativeMethods.Owner<MonitorData>(handle);
            return IVxDevice.Find(data.System, data.HostDeviceId);
        }

        public VxResult SetLayout(int value)
        {
            NativeMethods.Owner<MonitorData>(handle).Layout = layout = value;
            return VxResult.OK;
        }

        public void Delete()
        {
            fixed (IVxMonitor* self = &this)
                NativeMethods.Release(self);
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 1192)]
    public unsafe struct IVxMonitorCell
    {
        [FieldOffset(0)] public int handle;
        [FieldOffset(7)] public fixed sbyte dataSourceId[64];
        [FieldOffset(1031)] public fixed sbyte time[64];
        [FieldOffset(1168)] public float speed;
        [FieldOffset(1172)] public int index;

        internal static IVxMonitorCell* Create(CellData data)
        {
            var p = NativeMethods.Create<IVxMonitorCell>(data);
            p->index = data.Index;
            p->Load(data);
            return p;
        }

        private void Load(CellData data)
        {
            speed = data.DataSourceId == "" ? 0 : 1;
            fixed (sbyte* d = dataSourceId, t = time)
            {
                NativeMethods.Write(d, 64, data.DataSourceId);
                NativeMethods.Write(t, 64, data.Time);
            }
        }

        private VxResult Change(string dataSourceId, string time)
        {
            var data = NativeMethods.Owner<CellData>(handle);
            data.DataSourceId = dataSourceId;
            data.Time = time;
            Load(data);
            return VxResult.OK;
        }

        /// <summary>The cell shows the data source live.</summary>
        public VxResult SetDataSource(string value)
        {
            return Change(value ?? "", "");
        }

        /// <summary>The cell plays its data source from this UTC time.</summary>
        public VxResult SetTime(DateTime value)
        {
            var data = NativeMethods.Owner<CellData>(handle);
            return data.DataSourceId == "" ? VxResult.InvalidParameters : Change(data.DataSourceId, NativeMethods.Time(value));
        }

        public VxResult GoToLive()
        {
            var data = NativeMethods.Owner<CellData>(handle);
            return data.DataSourceId == "" ? VxResult.InvalidParameters : Change(data.DataSourceId, "");
        }

        public VxResult Disconnect()
        {
            return Change("", "");
        }

        public void Delete()
        {
            fixed (IVxMonitorCell* self = &this)
                NativeMethods.Release(self);
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct IVxPtzController
    {
        [FieldOffset(0)] public int handle;

        public IntPtr[] GetPresets()
        {
            var list = NativeMethods.Owner<DataSourceData>(handle).Presets;
            return list.Select(x => (IntPtr)IVxPreset.Create(x)).ToArray();
        }

        public IntPtr[] GetPatterns()
        {
            var list = NativeMethods.Owner<DataSourceData>(handle).Patterns;
            return list.Select(x => (IntPtr)(IVxPattern*)IVxPreset.Create(x)).ToArray();
        }

        /// <summary>Moves the camera to the preset, or runs the pattern, given by its id.</summary>
        public VxResult Trigger(string id)
        {
            var camera = NativeMethods.Owner<DataSourceData>(handle);
            var item = camera.Presets.Find(p => p.Id == id) ?? camera.Patterns.Find(p => p.Id == id);
            if (item == null)
                return VxResult.InvalidParameters;
            camera.PtzPosition = item.Name;
            return VxResult.OK;
        }

        public void Delete()
        {
            fixed (IVxPtzController* self = &this)
                NativeMethods.Release(self);
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 136)]
    public unsafe struct IVxPreset
    {
        [FieldOffset(0)] public int handle;
        [FieldOffset(4)] public fixed sbyte id[64];
        [FieldOffset(68)] public fixed sbyte name[64];

        internal static IVxPreset* Create(PtzItemData data)
        {
            var p = NativeMethods.Create<IVxPreset>(data);
            NativeMethods.Write(p->id, 64, data.Id);
            NativeMethods.Write(p->name, 64, data.Name);
            return p;
        }

        public void Delete()
        {
            fixed (IVxPreset* self = &this)
                NativeMethods.Release(self);
        }
    }

    /// <summary>Laid out as IVxPreset.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 136)]
    public unsafe struct IVxPattern
    {
        [FieldOffset(0)] public int handle;
        [FieldOffset(4)] public fixed sbyte id[64];
        [FieldOffset(68)] public fixed sbyte name[64];

        public void Delete()
        {
            fixed (IVxPattern* self = &this)
                NativeMethods.Release(self);
        }
    }
}
