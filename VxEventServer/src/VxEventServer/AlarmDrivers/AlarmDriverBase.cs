/*
 * Holds the configuration that alarm device drivers share and fills it from an AlarmDevice record.
 * SetConfiguration copies each non-empty text field over its default, parsing numbers as decimal
 * or "0x" hex. It also builds two parallel per-alarm lists: one of register addresses and one of
 * bit masks. Subclasses add their own device names in their constructors and usually build a
 * transport from the read-only properties after calling SetConfiguration, so those properties show
 * defaults until it runs.
 */
using System;
using System.Collections.Generic;
using VxEvents;
using VxEventServer.Interfaces;

namespace VxEventServer.AlarmDrivers
{
    internal class AlarmDriverBase 
    {

        protected string _ipAddress;

        protected string _type;

        protected string _name;

        /// <summary>
        /// Both start addresses stay 0 unless the configuration supplies them.
        /// </summary>
        protected int _startInputs;
        protected int _startOutputs;
        /// <summary>
        /// True unless a subclass clears it.
        /// </summary>
        protected bool _polled = true;

        //! List of device names that this driver supports e.g. iologik, sm4000
        protected List<string> _supportedDevices = new List<string>();

        /// <summary>
        /// The channel counts, holding register start and unit id are defaults, replaced only when
        /// the configuration gives a non-empty value.
        /// </summary>
        protected int _numInputs = 8;
        protected int _numOutputs = 8;

        protected int _startHolding = 0x9066;

        protected byte _unitId = 0x30;

        /// <summary>
        /// SetConfiguration adds one entry per configured alarm, in alarm order; -1 marks an alarm
        /// that has no register address of its own.
        /// </summary>
        protected List<int> _registerAddresses = new List<int>();

        /// <summary>
        /// Parallel to the register address list, so entry i belongs to the same alarm; 0x80 is
        /// used when an alarm gives no mask.
        /// </summary>
        protected List<byte> _bitMasks = new List<byte>();

        public AlarmDriverBase()
        {
        }

        public bool Polled
        {
            get { return _polled; }
        }

        // Variable (Type, ip, ...) is specific to each driver - not the device type, (i.e. Moxa iologik)

        //! Type defines the subclass of alarm device managed by this driver e.g. maxibus, halo
        public string Type
        {
            get { return _type; }
        }
        //! Name describes the device
        public string Name
        {
            get { return _name; }
        }
        public string IpAddress
        {
            get { return _ipAddress; }
        }
        public int NumberOfInputs
        {
            get { return _numInputs; }
        }
        public int NumberOfOutputs
        {
            get { return _numOutputs; }
        }
        public int StartInputs
        {
            get { return _startInputs; }
        }
        public int StartOutputs
        {
            get { return _startOutputs; }
        }
        public int StartHolding
        {
            get { return _startHolding; }
        }
        public byte UnitId
        {
            get { return _unitId; }
        }
        public List<int> RegisterAddresses
        {
            get { return _registerAddresses; }
        }
        public List<byte> BitMasks
        {
            get { return _bitMasks; }
        }

        /// <summary>
        /// A null device leaves everything unchanged, and null or empty fields keep their current
        /// values. Calling this again appends further entries to the two alarm lists instead of
        /// replacing them.
        /// </summary>
        public virtual void SetConfiguration(AlarmDevice alarmDevice)
        {
            if (alarmDevice != null)
            {
                if (!string.IsNullOrEmpty(alarmDevice.DeviceType))
                    _type = alarmDevice.DeviceType;
                if (!string.IsNullOrEmpty(alarmDevice.DeviceName))
                    _name = alarmDevice.DeviceName;
                if (!string.IsNullOrEmpty(alarmDevice.DeviceIP))
                    _ipAddress = alarmDevice.DeviceIP;
                if (!string.IsNullOrEmpty(alarmDevice.NumberInputs))
                    _numInputs = ConvertToInt(alarmDevice.NumberInputs);
                if (!string.IsNullOrEmpty(alarmDevice.NumberOutputs))
                    _numOutputs = ConvertToInt(alarmDevice.NumberOutputs);
                if (!string.IsNullOrEmpty(alarmDevice.StartInputs))
                    _startInputs = ConvertToInt(alarmDevice.StartInputs);
                if (!string.IsNullOrEmpty(alarmDevice.StartOutputs))
                    _startOutputs = ConvertToInt(alarmDevice.StartOutputs);
                if (!string.IsNullOrEmpty(alarmDevice.StartHolding))
                    _startHolding = ConvertToInt(alarmDevice.StartHolding);
                // A parsed value above 255 makes Convert.ToByte throw an OverflowException, which
                // is not caught here.
                if (!string.IsNullOrEmpty(alarmDevice.UnitId))
                    _unitId = Convert.ToByte(ConvertToInt(alarmDevice.UnitId));

                // Each alarm adds exactly one address and one mask, which keeps both lists the
                // same length and index-aligned.
                if (alarmDevice.alarms != null)
                {
                    foreach (var alarm in alarmDevice.alarms)
                    {
                        if (!string.IsNullOrEmpty(alarm.RegisterAddress))
                        {
                            _registerAddresses.Add(ConvertToInt(alarm.RegisterAddress));
                        }
                        else
                        {
                            _registerAddresses.Add(-1);
                        }

                        if (!string.IsNullOrEmpty(alarm.BitMask))
                        {
                            _bitMasks.Add(ConvertToByte(alarm.BitMask));
                        }
                        else
                        {
                            _bitMasks.Add(0x80);
                        }
                    }
                }
            }
        }

        /*
        * Get a list of device name types that this driver supports e.g. iologik, sm4000
        *
        */
        public List<string> GetSupportedDevices()
        {
            return _supportedDevices;
        }

        /// <summary>
        /// Text containing "0x" has every "0x" removed and the rest parsed as hex, so "0x10" gives
        /// 16. Other text is parsed as decimal, so "10" gives 10. Any parse failure, including null
        /// input, yields 0.
        /// </summary>
        protected int ConvertToInt(string numberStr)
        {
            int convertedValue = 0;

            try
            {
                if (numberStr.Contains("0x"))
                {
                    numberStr = numberStr.Replace("0x", "");
                    convertedValue = int.Parse(numberStr, System.Globalization.NumberStyles.HexNumber);
                }
                else
                {
                    convertedValue = int.Parse(numberStr);
                }
            }
            catch
            {
            }

            return convertedValue;
        }

        /// <summary>
        /// Follows the same rules as ConvertToInt but for a single byte: "0x80" gives 128, while
        /// "300" or "0x1FF" is out of range and yields 0.
        /// </summary>
        protected byte ConvertToByte(string numberStr)
        {
            byte convertedValue = 0;

            try
            {
                if (numberStr.Contains("0x"))
                {
                    numberStr = numberStr.Replace("0x", "");
                    convertedValue = byte.Parse(numberStr, System.Globalization.NumberStyles.HexNumber);
                }
                else
                {
                    convertedValue = byte.Parse(numberStr);
                }
            }
            catch
            {
            }

            return convertedValue;
        }
    }
}
