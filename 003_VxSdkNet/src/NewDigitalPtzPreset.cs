/*
 * Describes a digital PTZ preset to create: a name, a description and X, Y, Z float coordinates,
 * all stored without range checks.
 */
namespace VxSdkNet
{
	public class NewDigitalPtzPreset
	{
		private string _description;
		private string _name;
		private float _x;
		private float _y;
		private float _z;
		public string Description { get { return _description; } set { _description = value; } }
		public string Name { get { return _name; } set { _name = value; } }
		public float X { get { return _x; } set { _x = value; } }
		public float Y { get { return _y; } set { _y = value; } }
		public float Z { get { return _z; } set { _z = value; } }
	}
}
