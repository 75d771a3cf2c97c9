using System;
using System.Runtime.InteropServices;

namespace VxSdkNet
{
    /// <summary>
    /// The calls of MediaControl that go to the native media controller.
    /// </summary>
    public partial class MediaControl
    {
        /// <summary>
        /// A controller for the data source's stream through the given data interface; it stays
        /// stopped until Play or Seek.
        /// </summary>
        public unsafe MediaControl(DataSource dataSource, DataInterface dataInterface)
        {
            _control = MediaController.IController.GetController(dataSource._dataSource, dataInterface._dataInterface);
            if (_control == null)
                throw new ArgumentException("The data interface does not stream RTSP.", "dataInterface");
            _currentdataSource = dataSource;
        }

        public unsafe void SetVideoWindow(IntPtr windowHandle)
        {
            _control->SetWindow(windowHandle);
        }

        /// <summary>
        /// At speed 1 from a stop or from live, the stream plays live; otherwise it plays back at
        /// the speed, backwards when it is negative.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Play(float speed)
        {
            return _control->Play(speed);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Pause()
        {
            return _control->Pause();
        }

        public unsafe void Stop()
        {
            _control->Stop();
        }

        /// <summary>
        /// Playback from the UTC time at the speed. The stand-in's player takes every transport.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Seek(DateTime time, float speed, RTSPNetworkTransports transport)
        {
            return _control->Seek(time, speed);
        }

        private unsafe void PrivateRelease()
        {
            if (_control != null)
                _control->Delete();
            _control = null;
        }
    }

    /// <summary>
    /// A media player's timestamp event.
    /// </summary>
    public class MediaEvent
    {
        internal unsafe MediaController.TimestampEvent* _timestampEvent;

        public unsafe MediaEvent(MediaController.TimestampEvent* timestampEvent)
        {
            _timestampEvent = timestampEvent;
        }
    }
}
