/*
 * Wraps a native privilege pointer and exposes which permission it grants and to which kind of
 * resource. Id, the exclusion flag, the permission and the resource type are read at fixed
 * offsets. Restriction, priority, limits and the linked and unlinked resource lists come from
 * helper methods in other parts of the class. Dispose and the finalizer both end in ReleaseNative.
 */
using System;
using System.Security.Permissions;
using VxSdk;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;

namespace VxSdkNet
{
	public partial class Privilege : IDisposable
	{
		internal unsafe VxSdk.IVxPrivilege* _privilege;
		unsafe
		public Privilege(VxSdk.IVxPrivilege* vxPrivilege)
		{
			this._privilege = vxPrivilege;
		}

		~Privilege()
		{
			this.Dispose(false);
		}

		private void Destroy()
		{
			this.ReleaseNative();
		}
		
		/// <summary>
		/// Cast from the native int at offset 72. Unknown is 0 and ViewLiveMedia is 1 by position;
		/// every later member carries an explicit value up to 43. Changing any value changes which
		/// permission a stored number maps to.
		/// </summary>
		public enum PermissionIds
		{
			Unknown,
			ViewLiveMedia,
			UsePtzMode = 2,
			LockPtzMode = 3,
			RecordMedia = 4,
			LaunchSavedViewsRemotely = 5,
			AccessAlarms = 6,
			AccessRelays = 7,
			ViewRecordedMedia = 8,
			SystemBookmarks = 9,
			SystemLocks = 10,
			ExportMediaClips = 11,
			ManageExports = 12,
			UseMap = 13,
			ViewMaps = 14,
			PlaceCamerasOnMap = 15,
			ManageMapFiles = 16,
			DefinePtzPresets = 17,
			ManageCameraTours = 18,
			AccessUserWorkspaces = 19,
			ManageSystemWorkspaces = 20,
			AuditUserActivity = 21,
			MultiviewQty = 22,
			ViewEventHistory = 23,
			HandleEvents = 24,
			ConfigureEvents = 25,
			ManageUserAccounts = 26,
			AssignRolesToUsers = 27,
			ResetUserPasswords = 28,
			ManageRoles = 29,
			ManageSystemTags = 30,
			ManageIO = 31,
			ManageDeviceLicenses = 32,
			UpdateDeviceSoftware = 33,
			SetupEdgeDevices = 34,
			ManageDisplayDevices = 35,
			ConfigureMonitorWallDecoders = 36,
			ManageSystemLicenses = 37,
			SetSystemLocaleOptions = 38,
			DefineSystemShortcuts = 39,
			ConfigureRecording = 40,
			ViewSystemHealth = 41,
			ManageSystemServers = 42,
			ManageMemberSystems = 43
		}

		/// <summary>
		/// Cast from the int at offset 76 and numbered 0..7 purely by position. Inserting or
		/// reordering a member shifts every later mapping, for example Tag from 6.
		/// </summary>
		public enum ResourceTypes
		{
			Unknown,
			DataSource,
			Device,
			User,
			Drawing,
			DataStorage,
			Tag,
			RelayOutput
		}

		
		public unsafe string Id
		{
			get
			{
				// Id starts at 5, right after the one-byte flag at 4. The next field,
				// PermissionId, starts at 72.
				return NativeConvert.ToManagedString((sbyte*)((byte*)this._privilege + 5));
			}
		}

		
		public unsafe bool IsExcludeRestricted
		{
			
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// IsExcludeRestricted reads its byte directly, while IsRestricted below goes
				// through _GetRestricted. The two are separate values.
				return *(byte*)((byte*)this._privilege + 4) != 0;
			}
		}
		
		public bool IsRestricted
		{
			
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this._GetRestricted();
			}
		}
		
		public ResourceLimits Limits
		{
			get
			{
				return this._GetLimits();
			}
		}
		
		public List<DataSource> LinkedDataSources
		{
			get
			{
				// Every Linked and UnLinked list property passes null to its getter and calls it
				// again on each read. Read a property once and keep the list.
				return this.GetLinkedDataSources(null);
			}
		}
		
		public List<Device> LinkedDevices
		{
			get
			{
				return this.GetLinkedDevices(null);
			}
		}
		
		public List<Drawing> LinkedDrawings
		{
			get
			{
				return this.GetLinkedDrawings(null);
			}
		}
		
		public List<RelayOutput> LinkedRelayOutputs
		{
			get
			{
				return this.GetLinkedRelayOutputs(null);
			}
		}
		
		public List<User> LinkedUsers
		{
			get
			{
				return this.GetLinkedUsers(null);
			}
		}
		
		public unsafe PermissionIds PermissionId
		{
			get
			{
				return (PermissionIds)(*(int*)((byte*)this._privilege + 72));
			}
		}
		
		public int Priority
		{
			get
			{
				// Computed by _GetPriority on each read rather than taken from a fixed offset.
				return this._GetPriority();
			}
		}
		
		public unsafe ResourceTypes ResourceType
		{
			get
			{
				return (ResourceTypes)(*(int*)((byte*)this._privilege + 76));
			}
		}
		
		public List<DataSource> UnLinkedDataSources
		{
			get
			{
				return this.GetUnLinkedDataSources(null);
			}
		}
		
		public List<Device> UnLinkedDevices
		{
			get
			{
				return this.GetUnLinkedDevices(null);
			}
		}
		
		public List<Drawing> UnLinkedDrawings
		{
			get
			{
				return this.GetUnLinkedDrawings(null);
			}
		}
		
		public List<RelayOutput> UnLinkedRelayOutputs
		{
			get
			{
				return this.GetUnLinkedRelayOutputs(null);
			}
		}
		
		public List<User> UnLinkedUsers
		{
			get
			{
				return this.GetUnLinkedUsers(null);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// Both branches call ReleaseNative.
				this.ReleaseNative();
			}
			else
			{
				this.ReleaseNative();
			}
		}
		
		public void Dispose()
		{
			this.Dispose(true);
			// Skips the finalizer after explicit disposal, so ReleaseNative is not reached again
			// through ~Privilege.
			GC.SuppressFinalize(this);
		}
	}
}
