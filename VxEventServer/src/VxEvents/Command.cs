namespace VxEvents
{
  public class SituationProperty
  {
    public string Key { get; set; }
    public string Value { get; set; }
  }

  /// <summary>
  /// A command of a Situation, read from XML. Which values are used depends on Name.
  /// </summary>
  public class Command
  {
    public string Name { get; set; }
    public string Monitor { get; set; }
    public string Layout { get; set; }
    public string Cell { get; set; }
    public string Camera { get; set; }
    public string PreviousSeconds { get; set; }
    public string Preset { get; set; }
    public string Pattern { get; set; }
    public string Relay { get; set; }
    public string State { get; set; }
    public string DeviceIP { get; set; }
    public string Description { get; set; }
  }
}
