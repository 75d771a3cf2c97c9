/*
 * Holds the settings for a situation to be created. `VXSystem.AddSituation` copies every field
 * into native situation data.
 */
using System.Collections.Generic;

namespace VxSdkNet
{
    /// <summary>
    /// The values of a situation to add with VXSystem.AddSituation.
    /// </summary>
    public class NewSituation
    {
        public bool IsAckNeeded { get; set; }
        public bool ShouldAudiblyNotify { get; set; }
        public int AutoAcknowledge { get; set; }
        public bool ShouldPopupBanner { get; set; }
        public bool ShouldExpandBanner { get; set; }
        public bool ShouldLog { get; set; }
        public string Name { get; set; }
        public bool ShouldNotify { get; set; }
        public int Severity { get; set; }
        public string SourceDeviceId { get; set; }
        public List<int> SnoozeIntervals { get; set; }
        public string Type { get; set; }

        public NewSituation()
        {
            // Starting with an empty list lets `AddSituation` call `ToList` on it without a null
            // check.
            SnoozeIntervals = new List<int>();
        }
    }
}
