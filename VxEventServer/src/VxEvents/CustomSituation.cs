using System;
using System.Collections.Generic;
using System.Linq;

namespace VxEvents
{
  /// <summary>
  /// A situation that the program adds to the EvroNor system, or brings up to date there.
  /// </summary>
  public class CustomSituation
  {
    public string SituationType { get; set; }
    public string Name { get; set; }
    public bool AckNeeded { get; set; }
    public bool Audible { get; set; }
    public int AutoAcknowledge { get; set; }
    public bool DisplayBanner { get; set; }
    public bool ExpandBanner { get; set; }
    public bool Log { get; set; }
    public bool Notify { get; set; }
    public int Severity { get; set; }
    public string SourceDeviceId { get; set; }
    /// <summary>
    /// Comma separated seconds, for example "60,300".
    /// </summary>
    public string SnoozeIntervals { get; set; }

    public List<int> GetSnoozeIntervals()
    {
      return SnoozeIntervals.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Convert.ToInt32(x.Trim())).ToList();
    }

    public bool CompareSnoozeIntervals(List<int> intervals)
    {
      return intervals != null && GetSnoozeIntervals().SequenceEqual(intervals);
    }
  }
}
