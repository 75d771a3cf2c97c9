/*
 * Wraps raw pointers to native media-controller event structs in managed objects and lets .NET
 * code subscribe to them as ordinary events. Each `_Fire*` method takes a native struct pointer,
 * wraps it without copying in `MediaEvent`, `StreamingEvent` or `DranetiaDataManagedEvent`, and
 * invokes the matching multicast delegate if anyone has subscribed. The cdecl delegate types
 * describe the native callback shape, while the plain delegate types carry the managed wrappers to
 * subscribers. `MediaControl` also holds the native controller pointer and releases it through
 * `PrivateRelease` when disposed.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VxSdkNet;
using System.Windows.Forms;
using System.Collections.Generic;


namespace VxSdkNet
{
	/// <summary>
	/// Keeps the native pointer rather than a copy, so every property read goes straight to the
	/// native struct.
	/// </summary>
	public class StreamingEvent
	{
		public enum EventTypes
		{
			Unknown,
			ConnectionLost
		}

		internal unsafe MediaController.StreamEvent* _streamEvent;

		public unsafe EventTypes EventType
		{
			get
			{
				// Reads the first int of the struct as the event type; 1 maps to ConnectionLost,
				// and the cast does not validate, so an unlisted value such as 5 passes through as
				// an unnamed enum value.
				return (EventTypes)(*(int*)_streamEvent);
			}
		}

		public unsafe StreamingEvent(MediaController.StreamEvent* streamEvent)
		{
			_streamEvent = streamEvent;
		}
	}
}

namespace VxSdkNet
{
	public class DranetiaDataManagedEvent
	{
		public enum EventTypes
		{
			Unknown,
			ConnectionLost
		}

		internal unsafe MediaController.DranetiaDataEvent* _dranetiaDataEvent;

		public unsafe EventTypes EventType
		{
			get
			{
				// Event type is the leading int of the struct, read the same way as in
				// `StreamingEvent`.
				return (EventTypes)(*(int*)_dranetiaDataEvent);
			}
		}

		public unsafe byte* DranetiaBytes
		{
			get
			{
				// Skips the 4-byte int type field, so the pointer addresses the bytes that follow
				// it in the same native struct; no length is carried with it.
				return (byte*)_dranetiaDataEvent + 4;
			}
		}

		public unsafe DranetiaDataManagedEvent(MediaController.DranetiaDataEvent* dranetiaDataEvent)
		{
			_dranetiaDataEvent = dranetiaDataEvent;
		}
	}
}

namespace VxSdkNet
{
    public partial class MediaControl : IDisposable
    {
        public enum AspectRatios : int
        {
            k16x9,
            k4x3,
            k1x1,
            k3x2,
            k5x4
        }

        public enum Modes
        {
            Stopped,
            Live,
            Playback
        }

        /// <summary>
        /// Cdecl marshalling so the delegate can be called from native code with that calling
        /// convention.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate void DranetiaDataCallbackDelegate(MediaController.DranetiaDataEvent* dranetiaDataEvent);

        public delegate void DranetiaDataEventDelegate(DranetiaDataManagedEvent dranetiaDataManagedEvent);

        public enum RTSPNetworkTransports
        {
            UDP,
            RTPOverRTSP
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate void StreamCallbackDelegate(MediaController.StreamEvent* streamEvent);

        public delegate void StreamEventDelegate(StreamingEvent streamEvent);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate void TimestampCallbackDelegate(MediaController.TimestampEvent* timeEvent);

        public delegate void TimestampEventDelegate(MediaEvent mediaEvent);

        public enum VideoOverlayDataPositions : int
        {
            TopLeft,
            TopCenter,
            TopRight,
            MiddleLeft,
            MiddleCenter,
            MiddleRight,
            BottomLeft,
            BottomCenter,
            BottomRight
        }

        /// <summary>
        /// Native controller pointer that `PrivateRelease` is reached through on dispose.
        /// </summary>
        internal unsafe MediaController.IController* _control;

        internal TimestampCallbackDelegate _timestampCallback;

        internal TimestampEventDelegate _timestampEvent;

        internal StreamCallbackDelegate _streamCallback;

        internal StreamEventDelegate _streamEvent;

        internal DranetiaDataCallbackDelegate _dranetiaDataCallback;

        internal DranetiaDataEventDelegate _dranetiaDataEvent;

        internal DataSource _currentdataSource;

        private void PrivateDispose()
        {
            PrivateRelease();
        }

        public DataSource CurrentDataSource
        {
            get
            {
                return _currentdataSource;
            }
        }

        public event TimestampEventDelegate TimestampEvent
        {
            add
            {
                // `Delegate.Combine` with a null field simply returns the new handler, and
                // `Remove` of the last handler yields null, which the `_Fire*` null checks rely
                // on.
                _timestampEvent = (TimestampEventDelegate)Delegate.Combine(_timestampEvent, value);
            }
            remove
            {
                _timestampEvent = (TimestampEventDelegate)Delegate.Remove(_timestampEvent, value);
            }
        }

        public event StreamEventDelegate StreamEvent
        {
            add
            {
                _streamEvent = (StreamEventDelegate)Delegate.Combine(_streamEvent, value);
            }
            remove
            {
                _streamEvent = (StreamEventDelegate)Delegate.Remove(_streamEvent, value);
            }
        }

        public event DranetiaDataEventDelegate DranetiaDataEvent
        {
            add
            {
                _dranetiaDataEvent = (DranetiaDataEventDelegate)Delegate.Combine(_dranetiaDataEvent, value);
            }
            remove
            {
                _dranetiaDataEvent = (DranetiaDataEventDelegate)Delegate.Remove(_dranetiaDataEvent, value);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Seek(DateTime time, float speed)
        {
            // Convenience overload that always passes UDP as the transport.
            return this.Seek(time, speed, RTSPNetworkTransports.UDP);
        }

        /// <summary>
        /// The null check skips building a wrapper when there are no subscribers; subscribers
        /// receive a wrapper around the same native pointer.
        /// </summary>
        internal unsafe void _FireTimestampEvent(MediaController.TimestampEvent* timeEvent)
        {
            if (_timestampEvent != null)
            {
                _timestampEvent(new MediaEvent(timeEvent));
            }
        }

        internal unsafe void _FireStreamEvent(MediaController.StreamEvent* streamEvent)
        {
            if (_streamEvent != null)
            {
                _streamEvent(new StreamingEvent(streamEvent));
            }
        }

        internal unsafe void _FireDranetiaDataEvent(MediaController.DranetiaDataEvent* @event)
        {
            if (_dranetiaDataEvent != null)
            {
                _dranetiaDataEvent(new DranetiaDataManagedEvent(@event));
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches call `PrivateDispose`, so the native release happens whether this is
            // reached from `Dispose()` or with `disposing` false.
            if (disposing)
            {
                PrivateDispose();
            }
            else
            {
                PrivateDispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppresses finalization after the explicit release has already run.
            GC.SuppressFinalize(this);
        }
    }
}
