/*
 * Plain data holders for license SUP information. LicenseSup carries a balance, an expiration,
 * counts and a list of LicenseSupEvent records, each with its own type, time, value and balance.
 * Neither class computes anything: all state is set through properties.
 */
using System;
using System.Collections.Generic;

namespace VxSdkNet
{
    public class LicenseSupEvent
    {
        private float _currentBalance;
        private DateTime _expirationTime;
        private DateTime _time;
        private SupEventType _type;
        private float _value;

        /// <summary>
        /// Leaves every field at its default. Type is Unknown (0), both times are
        /// DateTime.MinValue, and the numbers are zero.
        /// </summary>
        public LicenseSupEvent()
        {

        }

        /// <summary>
        /// Each member has an explicit number, so an integer from outside maps to a fixed member,
        /// and 0 is the default Type.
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
            Tampered = 8
        }

        public float CurrentBalance
        {
            get { return _currentBalance; }
            set { _currentBalance = value; }
        }

        public DateTime ExpirationTime
        {
            get { return _expirationTime; }
            set { _expirationTime = value; }
        }

        public DateTime Time
        {
            get { return _time; }
            set { _time = value; }
        }

        public SupEventType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public float Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

    public class LicenseSup
    {
        private int _catchUpCount;
        private float _currentBalance;
        private List<LicenseSupEvent> _events;
        private DateTime _expirationTime;
        private int _extensionYearCount;

        public LicenseSup()
        {

        }

        public int CatchUpCount
        {
            get { return _catchUpCount; }
            set { _catchUpCount = value; }
        }

        public float CurrentBalance
        {
            get { return _currentBalance; }
            set { _currentBalance = value; }
        }

        /// <summary>
        /// The constructor never creates this list, so it stays null until assigned, and callers
        /// must check it before iterating.
        /// </summary>
        public List<LicenseSupEvent> Events
        {
            get { return _events; }
            set { _events = value; }
        }

        public DateTime ExpirationTime
        {
            get { return _expirationTime; }
            set { _expirationTime = value; }
        }

        public int ExtensionYearCount
        {
            get { return _extensionYearCount; }
            set { _extensionYearCount = value; }
        }
    }
}
