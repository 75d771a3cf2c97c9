using System;
using System.Collections.Generic;

namespace VxSdkNet
{
	/// <summary>
	/// The constructor creates both lists empty, so callers can add entries at once; assigning null
	/// through a setter puts null back.
	/// </summary>
	public class DiscoveryRequest
	{
		private System.Boolean _shouldExtend;
		private List<DiscoveryProtocol> _protocols;
		private List<DeviceSearch> _searchAt;

		public DiscoveryRequest()
		{
			Protocols = new List<DiscoveryProtocol>();
			SearchAt = new List<DeviceSearch>();
		}

		// Whether or not results should be extended (implementation defined).
		public bool ShouldExtend { get { return _shouldExtend; } set { _shouldExtend = value; } }

		// Customized proto list, does not modify server proto list - just this search.
		public List<DiscoveryProtocol> Protocols { get { return _protocols; } set { _protocols = value; } }

		// Specific device search (e.g. IP range).
		public List<DeviceSearch> SearchAt { get { return _searchAt; } set { _searchAt = value; } }
		/// <summary>
		/// Numeric values are fixed per member; reordering or renumbering changes what each stored
		/// value means.
		/// </summary>
		public enum DiscoveryProtocol
		{
			Unknown = 0,
			Ssdp = 1,
			kWsDiscovery = 2,
		}
	}
}
