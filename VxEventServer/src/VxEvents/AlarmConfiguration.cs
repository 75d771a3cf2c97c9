/*
 * Holds alarm settings read by XmlSerializer: a listen IP and port kept as strings, plus the
 * configured alarm devices.
 */
using System.Xml.Serialization;

namespace VxEvents
{
  [XmlRoot]
  public class AlarmConfiguration
  {

    private string _haloListenIp = null;
    public string HaloListenIp
    {
      get { return _haloListenIp; }
      set { _haloListenIp = value; }
    }

    private string _haloListenPort = null;
    public string HaloListenPort
    {
      get { return _haloListenPort; }
      set { _haloListenPort = value; }
    }

    /// <summary>
    /// Each unwrapped AlarmDevice element becomes one entry of this array.
    /// </summary>
    [XmlElement("AlarmDevice")]
    public AlarmDevice[] alarmDevices;
  }

}
