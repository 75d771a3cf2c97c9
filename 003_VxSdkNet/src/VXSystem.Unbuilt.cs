/*
 * Adds to `VXSystem` read-only properties that forward to lookup and configuration helpers and
 * hold no state of their own. List properties pass null as the filter dictionary, so no filter
 * narrows the result. Every other property calls a private `_Get` helper. Each read repeats the
 * call; nothing is cached.
 */
using System;
using System.Collections.Generic;

namespace VxSdkNet
{
    // Members of VXSystem that nothing calls and that name classes left out of the build.
    public partial class VXSystem
    {
        /// <summary>
        /// Passing null filters asks for every access point the lookup returns.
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
        /// Configuration properties take no filters and return a single configuration object from
        /// their helper.
        /// </summary>
        public Configuration.Auth AuthConfig
        {
            get
            {
                return _GetAuthConfig();
            }
        }
        /// <summary>
        /// The list returned here holds `NewReportTemplate` values, which is a different type from
        /// the `ReportTemplate` values in `ReportTemplates`.
        /// </summary>
        public List<NewReportTemplate> AvailableReportTemplates
        {
            get
            {
                return _GetAvailableReportTemplates();
            }
        }
        /// <summary>
        /// This returns plain strings rather than wrapped objects.
        /// </summary>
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
        /// The property is named `Currentuser` and returns a single `User`, unlike `Users`, which
        /// returns a list.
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
        /// <summary>
        /// This property returns a `Discovery` value, not a list.
        /// </summary>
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
        /// <summary>
        /// The list holds `VxFile` values.
        /// </summary>
        public List<VxFile> Files
        {
            get {
                return GetFiles(null);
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
        /// <summary>
        /// Like the other list properties, this passes no filters.
        /// </summary>
        public List<Member> Members
        {
            get {
                return GetMembers(null);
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
        /// <summary>
        /// The property is named `RolePermissionSchema`, but the helper it calls is
        /// `_GetPermissionSchema`.
        /// </summary>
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
        /// <summary>
        /// Each read runs a new lookup, so two reads may differ if the system changes in between.
        /// </summary>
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
        /// <summary>
        /// Like the other configuration properties, this takes no filters.
        /// </summary>
        public Configuration.Twilio TwilioConfig
        {
            get
            {

                return _GetTwilioConfig();
            }
        }
        /// <summary>
        /// The last list property follows the same pattern: null filters, and nothing is cached.
        /// </summary>
        public List<User> Users
        {
            get {
                return GetUsers(null);
            }
        }
    }
}
