/*
 * One entry in a support event log: when it happened, its type, a value, and the balance and
 * expiration time recorded with it. Every setter stores its value unchecked.
 */
using System;

namespace VxSdkNet
{
	public class LicenseSupEvent
	{
		private float _currentBalance;
		private DateTime _expirationTime;
		private DateTime _time;
		private SupEventType _type;
		private float _value;
		public float CurrentBalance { get { return _currentBalance; } set { _currentBalance = value; } }
		public DateTime ExpirationTime { get { return _expirationTime; } set { _expirationTime = value; } }
		public DateTime Time { get { return _time; } set { _time = value; } }
		public SupEventType Type { get { return _type; } set { _type = value; } }
		public float Value { get { return _value; } set { _value = value; } }
		/// <summary>
		/// Unknown is 0, so a new event reports Unknown until Type is set.
		/// </summary>
		public enum SupEventType
		{
			Unknown = 0,
			Commissioned = 1,
			Decommissioned = 2,
			ExpiredSup1 = 3,
			ExpiredSup3 = 4,
			ExtendedSup = 5,
			InstalledSup1 = 6,
			InstalledSup3 = 7,
			Tampered = 8,
		}
	}
}
