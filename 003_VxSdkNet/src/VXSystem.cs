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
        /// <summary>
        /// Every read calls GetAccessPoints(null) again, and nothing is cached here. Read it once
        /// into a local rather than inside a loop. The other list properties below behave the same
        /// way.
        /// </summary>
        public List<AccessPoint> AccessPoints
        {
            get
            {
                return GetAccessPoints(null);
            }
        }
        public List<AlarmInput> AlarmInputs
        {
            get {
                return GetAlarmInputs(null);
            }
        }
        public List<AnalyticSession> AnalyticSessions
        {
            get {
                return GetAnalyticSessions(null);
            }
        }
        /// <summary>
        /// Every read calls _GetAuthConfig again. The other configuration properties below also
        /// fetch on every read.
        /// </summary>
        public Configuration.Auth AuthConfig
        {
            get
            {
                return _GetAuthConfig();
            }
        }
        public List<NewReportTemplate> AvailableReportTemplates
        {
            get
            {
                return _GetAvailableReportTemplates();
            }
        }
        public List<string> AvailableScheduleTriggerEvents
        {
            get
            {

                return _GetAvailableScheduleTriggerEvents();
            }
        }
        public Configuration.Bookmark BookmarkConfig
        {
            get
            {

                return _GetBookmarkConfig();
            }
        }
        public List<Bookmark> Bookmarks
        {
            get {
                return GetBookmarks(null);
            }
        }
        public Configuration.Cluster ClusterConfig
        {
            get
            {

                return _GetClusterConfig();
            }
        }
        /// <summary>
        /// Every read calls _GetCurrentUser. Nothing is kept between reads.
        /// </summary>
        public User Currentuser
        {
            get
            {

                return _GetCurrentUser();
            }
        }
        public List<DataObject> DataObjects
        {
            get {
                return GetDataObjects(null);
            }
        }
        public List<DataSource> DataSources
        {
            get {
                return GetDataSources(null);
            }
        }
        public List<DataStorage> DataStorages
        {
            get {
                return GetDataStorages(null);
            }
        }
        public List<DeviceAssignment> DeviceAssignments
        {
            get {
                return GetDeviceAssignments(null);
            }
        }
        public List<Device> Devices
        {
            get {
                return GetDevices(null);
            }
        }
        public Discovery DiscoveryStatus
        {
            get
            {

                return _GetDiscoveryStatus();
            }
        }
        public List<Drawing> Drawings
        {
            get {
                return GetDrawings(null);
            }
        }
        public List<Driver> Drivers
        {
            get {
                return GetDrivers(null);
            }
        }
        public Configuration.Event EventConfig
        {
            get
            {

                return _GetEventConfig();
            }
        }
        public List<Event> Events
        {
            get {
                return GetEvents(null);
            }
        }
        public Configuration.Export ExportConfig
        {
            get
            {

                return _GetExportConfig();
            }
        }
        public List<Export> Exports
        {
            get {
                return GetExports(null);
            }
        }
        public List<VxFile> Files
        {
            get {
                return GetFiles(null);
            }
        }
        public Device HostDevice
        {
            get
            {
                return _GetHostDevice();
            }
        }
        public Configuration.Ldap LdapConfig
        {
            get
            {

                return _GetLdapConfig();
            }
        }
        public List<ManualRecording> ManualRecordings
        {
            get {
                return GetManualRecordings(null);
            }
        }
        public List<Member> Members
        {
            get {
                return GetMembers(null);
            }
        }
        public List<Monitor> Monitors
        {
            get {
                return GetMonitors(null);
            }
        }
        public List<MonitorWall> MonitorWalls
        {
            get {
                return GetMonitorWalls(null);
            }
        }
        public List<Recording> Recordings
        {
            get {
                return GetRecordings(null);
            }
        }
        public List<RelayOutput> RelayOutputs
        {
            get {
                return GetRelayOutputs(null);
            }
        }
        public Configuration.Report ReportConfig
        {
            get
            {

                return _GetReportConfig();
            }
        }
        public List<Report> Reports
        {
            get {
                return GetReports(null);
            }
        }
        public List<ReportTemplate> ReportTemplates
        {
            get {
                return GetReportTemplates(null);
            }
        }
        public List<Role> Roles
        {
            get {
                return GetRoles(null);
            }
        }
        public PermissionSchema RolePermissionSchema
        {
            get
            {
                return _GetPermissionSchema();
            }
        }
        public List<Rule> Rules
        {
            get {
                return GetRules(null);
            }
        }
        public List<Schedule> Schedules
        {
            get {
                return GetSchedules(null);
            }
        }
        public Configuration.Server ServerConfig
        {
            get
            {

                return _GetServerConfig();
            }
        }
        public List<Situation> Situations
        {
            get {
                return GetSituations(null);
            }
        }
        public Configuration.Smtp SmtpConfig
        {
            get
            {

                return _GetSmtpConfig();
            }
        }
        public Configuration.Snmp SnmpConfig
        {
            get
            {

                return _GetSnmpConfig();
            }
        }
        public List<Tag> Tags
        {
            get {
                return GetTags(null);
            }
        }
        public Configuration.Time TimeConfig
        {
            get
            {

                return _GetTimeConfig();
            }
        }
        public List<TimeTable> TimeTables
        {
            get {
                return GetTimeTables(null);
            }
        }
        public Configuration.Twilio TwilioConfig
        {
            get
            {

                return _GetTwilioConfig();
            }
        }
        public List<User> Users
        {
            get {
                return GetUsers(null);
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
