/*
 * Pairs a monitor ID with its Rect position; the constructor creates a Rect, so Position starts
 * non-null.
 */
namespace VxSdkNet
{
	public class MonitorPosition
	{
		private string _monitorId;
		private Rect _position;

		public MonitorPosition()
		{
			Position = new Rect();
		}
		public string MonitorId { get { return _monitorId; } set { _monitorId = value; } }
		public Rect Position { get { return _position; } set { _position = value; } }
	}
}
