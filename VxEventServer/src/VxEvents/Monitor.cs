using System;
using System.Collections.Generic;

namespace VxEvents
{
  class CellData
  {
    /// <summary>
    /// Datasource ID associated with the cell.
    /// </summary>
    public String DataSourceId { get; set; }
    /// <summary>
    /// Index of cell in the monitor wall layout.
    /// </summary>
    public int Index { get; set; }
  }

  /// <summary>
  /// The cell list starts empty. Its reference cannot be replaced, but its contents can be changed
  /// through the getter.
  /// </summary>
  class MonitorState {
    /// <summary>
    /// Physical monitor number.
    /// </summary>
    public int monitorNumber { get; set; }
    /// <summary>
    /// Monitor wall layout.
    /// </summary>
    public VxSdkNet.Monitor.Layouts layout { get; set; }
    /// <summary>
    /// Monitor Cell List.
    /// </summary>
    public List<CellData> cells { get { return _cells; } }
    private List<CellData> _cells = new List<CellData>();
  }
}
