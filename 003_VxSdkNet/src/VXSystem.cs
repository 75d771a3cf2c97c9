using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VxSdkNet
{
    public partial class VXSystem : IDisposable
    {
        #region Hidden Functions
        internal unsafe VxSdk.IVxSystem* _system;
        /// <summary>
        /// Held in a field so the delegate stays reachable for as long as native code may call it.
        /// If the delegate were collected, its function pointer would no longer be valid.
        /// </summary>
        internal EventCallbackDelegate _callback;
        internal InternalEventCallbackDelegate _internalCallback;

        internal unsafe VxSdk.VxLoginInfo* _loginInfo;

        /// <summary>
        /// Static, so a single handler is shared by all VXSystem instances. Setting it replaces any
        /// handler already set, whichever instance set it.
        /// </summary>
        internal static EventDelegate _systemEvent = null;
        internal static InternalEventDelegate _sdkEvent = null;
        internal EventDelegate _eventDelegate;

        /// <summary>
        /// Cdecl has to match the convention the native library uses for its callbacks. A mismatch
        /// leaves the stack unbalanced on every callback.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate void EventCallbackDelegate(VxSdk.IVxEvent* vxEvent);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate void InternalEventCallbackDelegate(VxSdk.VxInternalEvent* vxInternalEvent);
        #endregion

        #region Dispose
        /// <summary>
		/// Releases all resource used by the <see cref="VxSdkNet.VXSystem"/> object.
		/// </summary>
		/// <remarks>Call <see cref="Dispose"/> when you are finished using the <see
		/// cref="VxSdkNet.VXSystem"/>. The <see cref="Dispose"/> method leaves the <see
		/// cref="VxSdkNet.VXSystem"/> in an unusable state. After calling <see cref="Dispose"/>, you
		/// must release all references to the <see cref="VxSdkNet.VXSystem"/> so the garbage
		/// collector can reclaim the memory that the <see cref="VxSdkNet.VXSystem"/> was occupying.</remarks>
		public void Dispose()
		{
			// Dispose of unmanaged resources.
			Dispose(true);
			// Suppress finalization.
			GC.SuppressFinalize(this);
		}

        /// <summary>
		/// Releases all resources used by the <see cref="VxSdkNet.VXSystem"/> object.
		/// </summary>
		/// <param name="disposing">If set to <c>true</c> dispose managed resources.</param>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Close runs whether disposing is true or false. Any cleanup that only applies when
			// disposing is true goes into the first branch.
			if (disposing)
			{                
                Close();
            }
			else
			{
                Close();
			}
        }
        #endregion

        #region Events
        public delegate void EventDelegate(Event vxEvent);

        public delegate void InternalEventDelegate(InternalEvent sdkEvent);
        #endregion

        #region Wrapper Functions
        /// <summary>
        /// Overload that passes false as the third argument of the full SubscribeToEventsByType.
        /// </summary>
        public Results.Value SubscribeToEventsByType(EventDelegate eventDelegate, List<Situation> situations)
        {
            return SubscribeToEventsByType(eventDelegate, situations, false);
        }
        public List<DataSource> DataSources
        {
            get {
                return GetDataSources(null);
            }
        }
        public List<Device> Devices
        {
            get {
                return GetDevices(null);
            }
        }
        public List<Event> Events
        {
            get {
                return GetEvents(null);
            }
        }
        public Device HostDevice
        {
            get
            {
                return _GetHostDevice();
            }
        }
        public List<Monitor> Monitors
        {
            get {
                return GetMonitors(null);
            }
        }
        public List<Situation> Situations
        {
            get {
                return GetSituations(null);
            }
        }
        #endregion

        #region Custom Functions
        /// <summary>
        /// Static, so it needs no instance and serves every VXSystem. Each call wraps the native
        /// pointer in a new Event. While _systemEvent is null, the event is dropped.
        /// </summary>
        internal unsafe static void _FireEvent(VxSdk.IVxEvent* vxEvent)
        {
            if (_systemEvent != null)
                _systemEvent(new Event(vxEvent));
        }
        /// <summary>
        /// Same rule as _FireEvent, for internal events. Nothing is delivered while _sdkEvent is
        /// null.
        /// </summary>
        internal unsafe static void _FireInternalEvent(VxSdk.VxInternalEvent* vxInternalEvent)
        {
            if (_sdkEvent != null)
                _sdkEvent(new InternalEvent(vxInternalEvent));
        }
        #endregion
    }
}
