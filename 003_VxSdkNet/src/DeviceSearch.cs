namespace VxSdkNet
{
	/// <summary>
	/// One targeted device search entry; strings start null and Port starts at zero until set.
	/// </summary>
	public class DeviceSearch
	{
		private string _driverType;
		private string _host;
		private string _ipEndAddress;
		private string _ipStartAddress;
		private string _password;
		/// <summary>
		/// Zero is the default when no port is assigned; nothing here rejects out-of-range values.
		/// </summary>
		private int _port;
		private string _username;

		// Driver type.
		public string DriverType { get { return _driverType; } set { _driverType = value; } }

		// Unique host endpoint for device.
		public string Host { get { return _host; } set { _host = value; } }

		// Ending IP address for IP device search.
		public string IpEndAddress { get { return _ipEndAddress; } set { _ipEndAddress = value; } }

		// Starting IP address for IP device search.
		public string IpStartAddress { get { return _ipStartAddress; } set { _ipStartAddress = value; } }

		// Password for device.
		public string Password { get { return _password; } set { _password = value; } }

		// Port to receive device data on.
		public int Port { get { return _port; } set { _port = value; } }

		// Username for device.
		public string Username { get { return _username; } set { _username = value; } }
	}
}
