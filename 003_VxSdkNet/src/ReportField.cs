/*
 * Models one field of a report as a tree: each field has a name, a type, an enabled flag and child
 * fields of the same class. The constructor gives every new field an empty Subfields list, so
 * children can be added at once, though the setter also accepts null or a list shared with another
 * field. Nothing stops a field from listing itself or an ancestor among its subfields, so the
 * shape of the tree rests on whoever builds it.
 */
using System.Collections.Generic;

namespace VxSdkNet
{
	public class ReportField
	{
		private bool _isEnabled;
		private string _name;
		private List<ReportField> _subfields;
		private ReportFieldType _type;

		/// <summary>
		/// Creating the list here means two fields share children only when a caller assigns the
		/// same list object to both.
		/// </summary>
		public ReportField()
		{
			Subfields = new List<ReportField>();
		}

		// Is this field included in the report?
		public bool IsEnabled { get { return _isEnabled; } set { _isEnabled = value; } }

		// Displayed name as type name most of the time.
		public string Name { get { return _name; } set { _name = value; } }

		// List of child fields.
		public List<ReportField> Subfields { get { return _subfields; } set { _subfields = value; } }
		/// <summary>
		/// Type holds Unknown, value 0, until it is set.
		/// </summary>
		public ReportFieldType Type { get { return _type; } set { _type = value; } }
		/// <summary>
		/// Members run from 0 to 101 with no gaps, grouped by name prefix such as Datasource,
		/// Device, Event, Gap, LineCounter, Permission, System or User. Casting an int outside that
		/// range still compiles and yields an unnamed value, so code that switches on Type needs a
		/// default case.
		/// </summary>
		public enum ReportFieldType
		{
			Unknown = 0,
			AlarmInputId = 1,
			AlarmInputName = 2,
			CameraStreamBitrate = 3,
			CameraStreamEncodingId = 4,
			CameraStreamFormat = 5,
			CameraStreamFramerate = 6,
			CameraStreamResolution = 7,
			ConfiguredMaxRetention = 8,
			DatasourceId = 9,
			DatasourceIp = 10,
			DatasourceName = 11,
			DatasourceNumber = 12,
			DatasourceRecording = 13,
			DatasourceState = 14,
			DatasourceType = 15,
			DatastorageFailover = 16,
			DatastorageId = 17,
			DatastorageName = 18,
			DatastorageRetention = 19,
			DatastorageType = 20,
			DeviceCommissioned = 21,
			DeviceHostname = 22,
			DeviceId = 23,
			DeviceIp = 24,
			DeviceModel = 25,
			DeviceName = 26,
			DevicePort = 27,
			DeviceSerial = 28,
			DeviceState = 29,
			DeviceType = 30,
			DeviceVendor = 31,
			DeviceVersion = 32,
			EventAckClientId = 33,
			EventAckClientName = 34,
			EventAckState = 35,
			EventAckTime = 36,
			EventAckUser = 37,
			EventId = 38,
			EventSeverity = 39,
			EventSituationType = 40,
			EventSourceClientId = 41,
			EventSourceDeviceId = 42,
			EventSourceDeviceName = 43,
			EventSourceUserName = 44,
			EventTime = 45,
			FieldGroup = 46,
			FieldGroupCameraAssignments = 47,
			FieldGroupPrivileges = 48,
			FieldGroupStreamConfiguration = 49,
			GapEnd = 50,
			GapFillerStatus = 51,
			GapReason = 52,
			GapStart = 53,
			LineCounterCount = 54,
			LineCounterCountCorrection = 55,
			LineCounterEndTime = 56,
			LineCounterInCount = 57,
			LineCounterInCountCorrection = 58,
			LineCounterName = 59,
			LineCounterOutCount = 60,
			LineCounterOutCountCorrection = 61,
			LineCounterStartTime = 62,
			LineCounterType = 63,
			PermissionDevSettings = 64,
			PermissionInvestClips = 65,
			PermissionInvestClipsMarks = 66,
			PermissionInvestClipsMarksLocks = 67,
			PermissionSuperPtzpresets = 68,
			PermissionSurveilVideo = 69,
			PermissionSurveilVideoPtz = 70,
			PermissionSurveilVideoPtzLock = 71,
			PermissionSurveilVideoRecord = 72,
			PermissionSysRecording = 73,
			PrivilegePermission = 74,
			PrivilegePriority = 75,
			PrivilegeRestricted = 76,
			PropertyIds = 77,
			PropertyMods = 78,
			PropertyOther = 79,
			RoleId = 80,
			RoleName = 81,
			SituationName = 82,
			StatusHttp = 83,
			StatusRtsp = 84,
			StatusServiceState = 85,
			SystemId = 86,
			SystemName = 87,
			SystemNumAudioDatasources = 88,
			SystemNumDatastorages = 89,
			SystemNumDevices = 90,
			SystemNumUsers = 91,
			SystemNumVideoDatasources = 92,
			UserEmployeeId = 93,
			UserFirstName = 94,
			UserId = 95,
			UserLastName = 96,
			UserName = 97,
			UserNote = 98,
			UserPasswordExpiration = 99,
			UserPhoneNumber = 100,
			UserRoleNames = 101,
		}
	}
}
