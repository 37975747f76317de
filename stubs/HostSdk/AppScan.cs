// Stand-in for the host's SDK, which can't be had here: the application and its GUI, written
// from the calls that the extension makes.
using System.Collections.Generic;
using System.Windows.Forms;
using Watchfire.AppScan.Scan;

namespace Watchfire.AppScan
{
  public interface IAppScan
  {
    IScan Scan { get; }
  }

  public interface IAppScanGui
  {
    IList<DashboardPanel> DashboardPanels { get; }
  }

  /// <summary>
  /// A panel that the host shows on its dashboard: its name, the control to show and a
  /// description.
  /// </summary>
  public class DashboardPanel
  {
    public DashboardPanel(string name, Control control, string description)
    {
      Name = name;
      Control = control;
      Description = description;
    }

    public string Name { get; private set; }

    public Control Control { get; private set; }

    public string Description { get; private set; }
  }
}
