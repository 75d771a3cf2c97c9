/*
 * Mutable holder for one clip of an export stream: audio and video source IDs with their URLs, a
 * start and end time, and a render type. No property checks its value, so nothing enforces
 * StartTime before EndTime or that any field is set.
 */
using System;

namespace VxSdkNet
{
	public class ExportStreamClip
	{
		private string _audioDataSourceId;
		private string _audioUrl;
		private DateTime _endTime;
		private DataInterface.RenderTypes _renderType;
		private DateTime _startTime;
		private string _videoDataSourceId;
		private string _videoUrl;
		public string AudioDataSourceId { get { return _audioDataSourceId; } set { _audioDataSourceId = value; } }
		public string AudioUrl { get { return _audioUrl; } set { _audioUrl = value; } }
		public DateTime EndTime { get { return _endTime; } set { _endTime = value; } }
		public DataInterface.RenderTypes RenderType { get { return _renderType; } set { _renderType = value; } }
		public DateTime StartTime { get { return _startTime; } set { _startTime = value; } }
		public string VideoDataSourceId { get { return _videoDataSourceId; } set { _videoDataSourceId = value; } }
		public string VideoUrl { get { return _videoUrl; } set { _videoUrl = value; } }
	}
}
