/*
 * Mutable record of a license's support state: catch-up and extension-year counts, a current
 * balance, an expiration time and a list of support events.
 */
using System;
using System.Collections.Generic;

namespace VxSdkNet
{
	public class LicenseSup
	{
		private int _catchUpCount;
		private float _currentBalance;
		private List<LicenseSupEvent> _events;
		private DateTime _expirationTime;
		private int _extensionYearCount;
		public int CatchUpCount { get { return _catchUpCount; } set { _catchUpCount = value; } }
		public float CurrentBalance { get { return _currentBalance; } set { _currentBalance = value; } }
		/// <summary>
		/// Events starts null because no constructor creates the list, so check it before adding.
		/// </summary>
		public List<LicenseSupEvent> Events { get { return _events; } set { _events = value; } }
		public DateTime ExpirationTime { get { return _expirationTime; } set { _expirationTime = value; } }
		public int ExtensionYearCount { get { return _extensionYearCount; } set { _extensionYearCount = value; } }
	}
}
