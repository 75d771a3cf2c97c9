// Stand-in for the native SDK's media player, written for this project. A controller keeps its
// data source, data interface, window, mode, speed and position, and renders nothing.
using System;
using System.Runtime.InteropServices;
using VxSdk;

namespace MediaController
{
    [StructLayout(LayoutKind.Explicit, Size = 120)]
    public unsafe struct IController
    {
        public const int Stopped = 0, Live = 1, Playback = 2;

        [FieldOffset(0)] public int handle;
        /// <summary>Stopped, Live or Playback, as MediaControl.Modes.</summary>
        [FieldOffset(4)] public int mode;
        /// <summary>0 while paused; negative plays backwards.</summary>
        [FieldOffset(8)] public float speed;
        [FieldOffset(16)] public IntPtr window;
        [FieldOffset(24)] public IVxDataSource* dataSource;
        [FieldOffset(32)] public IVxDataInterface* dataInterface;
        /// <summary>The UTC time playback starts from; empty while live or stopped.</summary>
        [FieldOffset(40)] public fixed sbyte position[64];

        /// <summary>Null unless the data interface streams RTSP.</summary>
        public static IController* GetController(IVxDataSource* dataSource, IVxDataInterface* dataInterface)
        {
            if (dataInterface->protocol != 2)
                return null;
            var p = NativeMethods.Create<IController>(null);
            p->dataSource = dataSource;
            p->dataInterface = dataInterface;
            return p;
        }

        public void SetWindow(IntPtr value)
        {
            window = value;
        }

        /// <summary>Live at normal speed from a stop or from live; any other speed plays back from now.</summary>
        public bool Play(float value)
        {
            if (mode != Playback && value != 1)
                SetPosition(DateTime.UtcNow);
            mode = mode == Playback || value != 1 ? Playback : Live;
            speed = value;
            return true;
        }

        public bool Pause()
        {
            if (mode == Stopped)
                return false;
            if (mode == Live)
                SetPosition(DateTime.UtcNow);
            mode = Playback;
            speed = 0;
            return true;
        }

        public bool Seek(DateTime time, float value)
        {
            SetPosition(time);
            mode = Playback;
            speed = value;
            return true;
        }

        public void Stop()
        {
            mode = Stopped;
            speed = 0;
            SetPosition(DateTime.MinValue);
        }

        private void SetPosition(DateTime time)
        {
            fixed (sbyte* p = position)
                NativeMethods.Write(p, 64, time == DateTime.MinValue ? "" : NativeMethods.Time(time));
        }

        public void Delete()
        {
            fixed (IController* self = &this)
                NativeMethods.Release(self);
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct StreamEvent
    {
        public int eventType;
    }

    [StructLayout(LayoutKind.Explicit, Size = 68)]
    public unsafe struct TimestampEvent
    {
        [FieldOffset(0)] public int eventType;
        [FieldOffset(4)] public fixed sbyte timestamp[64];
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct DranetiaDataEvent
    {
        public int eventType;
        public fixed byte data[1];
    }
}
