/*
 * Carries the IDs and source text for creating an analytic session; every property is a plain
 * string field with no checks, so any of them may stay null.
 */
namespace VxSdkNet
{
	public class NewAnalyticSession
	{
		private string _dataEncodingId;
		private string _dataSourceId;
		private string _deviceId;
		private string _id;
		private string _source;
		public string DataEncodingId { get { return _dataEncodingId; } set { _dataEncodingId = value; } }
		public string DataSourceId { get { return _dataSourceId; } set { _dataSourceId = value; } }
		public string DeviceId { get { return _deviceId; } set { _deviceId = value; } }
		public string Id { get { return _id; } set { _id = value; } }
		public string Source { get { return _source; } set { _source = value; } }
	}
}
