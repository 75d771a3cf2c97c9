using System.Linq;
using System.Xml.Serialization;

namespace VxEvents
{
  /// <summary>
  /// One input of an alarm device, read from XML. CurrentState, Threshold and Value are set at
  /// run time.
  /// </summary>
  public class Alarm
  {
    public string Name { get; set; }
    public string SourceDeviceId { get; set; }
    public string RegisterAddress { get; set; }
    public string BitMask { get; set; }

    [XmlElement("Situation")]
    public vxSituation[] Situations;

    [XmlIgnore]
    public int CurrentState { get; private set; }
    [XmlIgnore]
    public string Threshold { get; set; }
    [XmlIgnore]
    public string Value { get; set; }

    public void SetAlarmState(int state)
    {
      CurrentState = state;
    }

    /// <summary>
    /// The configured Situation whose AlarmState equals CurrentState, or null.
    /// </summary>
    public vxSituation GetCurrentSituation()
    {
      return Situations?.FirstOrDefault(x => x.AlarmState == CurrentState);
    }
  }
}
