/*
 * XML-serializable types for situation subscriptions. A vxSituation carries an acknowledgement
 * state, a source device, an integer alarm state, a type, lists of properties and commands and an
 * optional valid-time filter whose days and times stay plain strings. Subscriptions holds the
 * situation array and can drop entries whose Type is null or empty by replacing the array with a
 * filtered copy. CustomSituations wraps a CustomSituation array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using VxSdkNet;

namespace VxEvents
{
  [XmlRoot]
  public class vxSituation
  {
    #region members 
    private string _ackState = string.Empty;
    public string AckState
    {
      get { return _ackState; }
      set { _ackState = value; }
    }

    private string _sourceDeviceId = string.Empty;
    public string SourceDeviceId
    {
      get { return _sourceDeviceId; }
      set { _sourceDeviceId = value; }
    }

    /// <summary>
    /// Has no initializer, so it stays 0 when the XML gives no value.
    /// </summary>
    private int _alarmState;
    public int AlarmState
    {
      get { return _alarmState; }
      set { _alarmState = value; }
    }

    private string _type = string.Empty;
    public string Type
    {
      get { return _type; }
      set { _type = value; }
    }

    [XmlElement("Property")]
    public SituationProperty[] properties;

    [XmlElement("Command")]
    public Command[] commands;

    [XmlElement("ValidTimeFilter")]
    public ValidTimeFilter ValidTimeFilter;
    #endregion
  }

  public class ValidTimeFilter
  {
    private string _daysOfWeek = string.Empty;
    public string DaysOfWeek
    {
      get { return _daysOfWeek; }
      set { _daysOfWeek = value; }
    }

    private string _daysOfMonth = string.Empty;
    public string DaysOfMonth
    {
      get { return _daysOfMonth; }
      set { _daysOfMonth = value; }
    }

    private string _startTime = string.Empty;
    public string StartTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }

    private string _endTime = string.Empty;
    public string EndTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
  }

  [XmlRoot]
  public class Subscriptions {
    #region members
    [XmlElement("Situation")]
    public vxSituation[] Situations;
    #endregion members

    public void RemoveInvalidSubscriptionData()
    {
            // If a <Situation> node has an empty Type, ignore that entry
            if (Situations!=null && Situations.Count() > 0)
            {
                bool bFix = false;
                // A list copy is needed because removing entries from a fixed-length array is not
                // possible.
                List<vxSituation> situations = Situations.ToList<vxSituation>();
                while (!bFix)
                {
                    try
                    {
                        // First throws once nothing matches, so the catch, not the null check,
                        // ends the loop. Example: types ["A", "", null] lose "" on the first pass
                        // and the null-typed entry on the second; the third pass throws, and the
                        // array becomes ["A"]. A null element in the list also throws here and
                        // ends the loop.
                        vxSituation situation = situations.First<vxSituation>(x => String.IsNullOrEmpty(x.Type));
                        if (situation != null)
                            situations.Remove(situation);
                        else
                            bFix = true;
                    }
                    catch
                    {
                        bFix = true;
                    }
                    // The array is replaced only once, on the pass that ends the loop.
                    if (bFix)
                        Situations = situations.ToArray();
                }
            }
    }
  }

  [XmlRoot]
  public class CustomSituations {
    #region members
    [XmlElement("CustomSituation")]
    public CustomSituation[] customSituations;
    #endregion
  }
}
