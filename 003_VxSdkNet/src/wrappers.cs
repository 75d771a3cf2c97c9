/*
 * Wraps native SDK report templates, reports, time tables, rules, schedule triggers and schedules
 * in managed classes that each hold one unmanaged interface pointer. Each class takes its pointer
 * in its constructor and exposes properties that forward reads and writes to private helpers of
 * the same partial class, so the pointer must stay valid while the wrapper is used. Disposal goes
 * through Dispose(bool), which calls _Free on either branch, and Dispose() then suppresses
 * finalization. _Destroy is a second route to the same _Free call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VxSdkNet {
	public partial class ReportTemplate : IDisposable {
		/// <summary>
		/// Raw native pointer, stored exactly as passed to the constructor with no null check.
		/// </summary>
		internal unsafe VxSdk.IVxReportTemplate* _reportTemplate;
		public unsafe ReportTemplate(VxSdk.IVxReportTemplate *vxReportTemplate) {
			this._reportTemplate = vxReportTemplate;
		}
		/// <summary>
		/// Does nothing beyond _Free, so it performs the same release as Dispose.
		/// </summary>
		private void _Destroy() {
			_Free();
		}

		/// <summary>
		/// Each read calls _GetFields anew and each write hands the whole assigned list to
		/// _SetFields.
		/// </summary>
		public List<ReportField> Fields {
			get {
				return _GetFields();
			}
			set {
				this._SetFields(value);
			}
		}
		public List<ReportFilter> Filters {
			get {
				return _GetFilters();
			}
			set {
				this._SetFilters(value);
			}
		}
		public ResourceLimits Limits {
			get {
				return _GetLimits();
			}
		}

		public List<TimeRange.DayOfWeek> Recurrence {
			get {
				return _GetRecurrence();
			}
			set {
				this._SetRecurrence(value);
			}
		}
		/// <summary>
		/// Write-only: there is no getter, so the storage location cannot be read back through this
		/// property.
		/// </summary>
		public NetworkStorageInfo StorageLocation {
			set {
				this._SetStorageLocation(value);
			}
		}

		// Dispose
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			// Both branches call _Free, so an explicit Dispose() and a call with false run the
			// identical release.
			if (disposing) {
				// Free unmanaged resources
				_Free();
			} else {
				// Free unmanaged resources
				_Free();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			// Suppressing finalization after the explicit release keeps the runtime from queuing
			// this object for finalization later.
			GC.SuppressFinalize(this);
		}
	}

	public partial class Report : IDisposable {
		internal unsafe VxSdk.IVxReport* _report;
		public unsafe Report(VxSdk.IVxReport *vxReport) {
			this._report = vxReport;
		}
		private void _Destroy() {
			_Free();
		}

		/// <summary>
		/// Explicit numbers keep each member's value fixed even if members are reordered; Unknown
		/// is 0, the default value of an uninitialised field of this type.
		/// </summary>
		public enum ReportStatus {
			Unknown = 0,
			Failed = 1,
			InProgress = 2,
			Pending = 3,
			Successful = 4,
		}
		/// <summary>
		/// Same numbering scheme as ReportStatus, with Unknown as the zero default.
		/// </summary>
		public enum ReportStatusReason {
			Unknown = 0,
			StorageFull = 1,
			StorageUnauthenticated = 2,
			StorageUnavailable = 3,
			Unauthorized = 4,
		}

		public string ReportEndpoint {
			get {
				return _GetReportEndpoint();
			}
		}
		public ReportTemplate Template {
			get {
				return _GetReportTemplate();
			}
		}

		// Dispose
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				// Free unmanaged resources
				_Free();
			} else {
				// Free unmanaged resources
				_Free();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public partial class TimeTable : IDisposable {
		internal unsafe VxSdk.IVxTimeTable* _timeTable;
		public unsafe TimeTable(VxSdk.IVxTimeTable *vxTimeTable) {
			this._timeTable = vxTimeTable;
		}
		private void _Destroy() {
			_Free();
		}

		public ResourceLimits Limits {
			get {
				return _GetLimits();
			}
		}
		/// <summary>
		/// Reads come from _GetWeeklyTimeRanges and writes pass the whole list to
		/// _SetWeeklyTimeRanges.
		/// </summary>
		public List<TimeRange> WeeklyTimeRanges {
			get {
				return _GetWeeklyTimeRanges();
			}
			set {
				this._SetWeeklyTimeRanges(value);
			}
		}

		// Dispose
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				// Free unmanaged resources
				_Free();
			} else {
				// Free unmanaged resources
				_Free();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public partial class Rule : IDisposable {
		internal unsafe VxSdk.IVxRule* _rule;
		public unsafe Rule(VxSdk.IVxRule *vxRule) {
			this._rule = vxRule;
		}
		private void _Destroy() {
			_Free();
		}

		public ResourceLimits Limits {
			get {
				return _GetLimits();
			}
		}
		public List<RuleResponse> Responses {
			get {
				return _GetResponses();
			}
			set {
				this._SetResponses(value);
			}
		}
		public string Script {
			get {
				return _GetScript();
			}
			set {
				this._SetScript(value);
			}
		}
		public List<TimeTable> TimeTables {
			get {
				// Unlike the other getters, this calls the public GetTimeTables with a null
				// argument, while the setter uses the private _SetTimeTables.
				return this.GetTimeTables(null);
			}
			set {
				this._SetTimeTables(value);
			}
		}
		public List<RuleTrigger> Triggers {
			get {
				return _GetTriggers();
			}
			set {
				this._SetTriggers(value);
			}
		}

		// Dispose
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				// Free unmanaged resources
				_Free();
			} else {
				// Free unmanaged resources
				_Free();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public partial class ScheduleTrigger : IDisposable {
		/// <summary>
		/// Same members and numbers as Schedule.Actions, but a separate type, so converting between
		/// the two needs a cast.
		/// </summary>
		public enum Actions {
			Unknown = 0,
			EventSourceRecord = 1,
			Record = 2,
		}

		internal unsafe VxSdk.IVxScheduleTrigger* _scheduleTrigger;
		public unsafe ScheduleTrigger(VxSdk.IVxScheduleTrigger *vxScheduleTrigger) {
			this._scheduleTrigger = vxScheduleTrigger;
		}
		private void _Destroy() {
			_Free();
		}

		public ResourceLimits Limits {
			get {
				return _GetLimits();
			}
		}

		// Dispose
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				// Free unmanaged resources
				_Free();
			} else {
				// Free unmanaged resources
				_Free();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public partial class Schedule : IDisposable {
		public enum Actions {
			Unknown = 0,
			EventSourceRecord = 1,
			Record = 2,
		}

		internal unsafe VxSdk.IVxSchedule* _schedule;
		public unsafe Schedule(VxSdk.IVxSchedule *vxSchedule) {
			this._schedule = vxSchedule;
		}
		private void _Destroy() {
			_Free();
		}

		public ResourceLimits Limits {
			get {
				return _GetLimits();
			}
		}
		public List<DataSource> LinkedDataSources {
			get {
				// Read-only; the getter passes null to GetLinkedDataSources.
				return this.GetLinkedDataSources(null);
			}
		}
		/// <summary>
		/// Read-only; triggers can be read here but not assigned.
		/// </summary>
		public List<ScheduleTrigger> ScheduleTriggers {
			get {
				return _GetScheduleTriggers();
			}
		}

		// Dispose
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				// Free unmanaged resources
				_Free();
			} else {
				// Free unmanaged resources
				_Free();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
