/*
 * Filters a report by one kind of object and a list of its IDs; the constructor starts FilterIds
 * as an empty list.
 */
using System.Collections.Generic;

namespace VxSdkNet
{
	public class ReportFilter
	{
		private List<string> _filterIds;
		private ReportFilterType _type;

		public ReportFilter()
		{
			FilterIds = new List<string>();
		}

		// List of IDs to filter by.
		public List<string> FilterIds { get { return _filterIds; } set { _filterIds = value; } }
		public ReportFilterType Type { get { return _type; } set { _type = value; } }
		/// <summary>
		/// Unknown is 0, the value Type holds until it is assigned.
		/// </summary>
		public enum ReportFilterType
		{
			Unknown = 0,
			AnalyticBehavior = 1,
			DataSource = 2,
			DataStorage = 3,
			Device = 4,
			Role = 5,
			Situation = 6,
			User = 7,
		}
	}
}
