/*
 * Describes one alarm device read from XML, with input and output counts, start addresses and unit
 * id all kept as strings, an offline alarm and a list of alarms. A driver is attached at runtime:
 * SetDeviceDriver stores it and then passes this object back to it through SetConfiguration. A
 * heartbeat deadline is kept for each device; StrobeHeartBeat pushes it forward and
 * IsHeartBeatTimedOut compares it with the current local time.
 */
using System;
using System.Xml.Serialization;
using VxEventServer.Interfaces;

namespace VxEvents
{
  [XmlRoot]
  public class AlarmDevice
  {
    /// <summary>
    /// Shared by every device, so each strobe sets the deadline two minutes past now.
    /// </summary>
    private static TimeSpan _heartBeatTimeOutSpan = new TimeSpan(00, 02, 00);

    private string _numberInputs = "8";
    public string NumberInputs
    {
      get { return _numberInputs; }
      set { _numberInputs = value; }
    }
    private string _numberOutputs = "8";
    public string NumberOutputs
    {
      get { return _numberOutputs; }
      set { _numberOutputs = value; }
    }

    private string _deviceIP;
    public string DeviceIP
    {
      get { return _deviceIP; }
      set { _deviceIP = value; }
    }

    private string _deviceType;
    public string DeviceType
    {
      get { return _deviceType; }
      set { _deviceType = value; }
    }

    private string _deviceName;
    public string DeviceName
    {
      get { return _deviceName; }
      set { _deviceName = value; }
    }

    private string _startOutputs = "";
    public string StartOutputs
    {
      get { return _startOutputs; }
      set { _startOutputs = value; }
    }

    private string _startInputs = "";
    public string StartInputs
    {
      get { return _startInputs; }
      set { _startInputs = value; }
    }

    private string _startHolding = "";
    public string StartHolding
    {
      get { return _startHolding; }
      set { _startHolding = value; }
    }

    private string _unitId = "";
    public string UnitId
    {
      get { return _unitId; }
      set { _unitId = value; }
    }

    [XmlElement("OffLineAlarm")]
    public Alarm OffLineAlarm;

    [XmlElement("Alarm")]
    public Alarm[] alarms;

    /// <summary>
    /// DeviceDriver is get-only and this field is private, so XmlSerializer skips both;
    /// SetDeviceDriver is the only way to set it.
    /// </summary>
    private IAlarmDeviceDriver _deviceDriver;
    public IAlarmDeviceDriver DeviceDriver
    {
      get
      {
        return _deviceDriver;
      }
    }

    public void SetDeviceDriver(IAlarmDeviceDriver driver)
    {
      _deviceDriver = driver;
      // Runs after the field is assigned, so the driver can read its own DeviceDriver through this
      // object; a null driver throws here with the field already null.
      _deviceDriver.SetConfiguration(this);
    }

    /// <summary>
    /// Set at construction, so a new device gets two minutes before timing out even if it is never
    /// strobed.
    /// </summary>
    private DateTime _heartBeatTimeOut = DateTime.Now + _heartBeatTimeOutSpan;

    public void StrobeHeartBeat()
    {
      _heartBeatTimeOut = DateTime.Now + _heartBeatTimeOutSpan;
    }

    public bool IsHeartBeatTimedOut()
    {
      // Strictly later: exactly at the deadline the device is not yet timed out.
      return DateTime.Now > _heartBeatTimeOut;
    }
  }

}
