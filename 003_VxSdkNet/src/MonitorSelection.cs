/*
 * Records a monitor and cell selection with its input mode, owner and last-modified text, all
 * stored as given.
 */
namespace VxSdkNet
{
	public class MonitorSelection
	{
		private int _cell;
		private CellInputMode _inputMode;
		private string _lastModified;
		private int _monitor;
		private string _owner;
		public int Cell { get { return _cell; } set { _cell = value; } }
		public CellInputMode InputMode { get { return _inputMode; } set { _inputMode = value; } }
		public string LastModified { get { return _lastModified; } set { _lastModified = value; } }
		public int Monitor { get { return _monitor; } set { _monitor = value; } }
		public string Owner { get { return _owner; } set { _owner = value; } }
		/// <summary>
		/// Unknown is 0, so InputMode reads Unknown until it is assigned.
		/// </summary>
		public enum CellInputMode
		{
			Unknown = 0,
			DigitalPtz = 1,
			Navigation = 2,
			Playback = 3,
			Ptz = 4,
		}
	}
}
