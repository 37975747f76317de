using System;
using System.Threading;
using System.Windows.Forms;
using HostSdk;
using IssueGaugeExtension;
using Watchfire.AppScan;
using Watchfire.AppScan.Extensions;
using Watchfire.AppScan.Scan.Data;

namespace GaugeHost
{
  /// <summary>
  /// Plays the host's part: loads the extension into the stand-in host, shows its dashboard panels
  /// and plays a scan that finds one issue of each severity named on the command line.
  /// </summary>
  static class Program
  {
    [STAThread]
    static void Main(string[] args)
    {
      StandInHost host = new StandInHost();
      IExtensionLogic extension = new IssueGauge();
      extension.Load(host, host, AppDomain.CurrentDomain.BaseDirectory);

      Form main = null;
      foreach (DashboardPanel panel in host.DashboardPanels)
      {
        Form form = new Form();
        form.Text = panel.Name;
        form.ClientSize = panel.Control.Size;
        panel.Control.Dock = DockStyle.Fill;
        form.Controls.Add(panel.Control);
        if (main == null)
          main = form;
        else
          form.Show();
      }
      main.Shown += delegate { new Thread(() => PlayScan(host, args)) { IsBackground = true }.Start(); };
      Application.Run(main);
    }

    /// <summary>
    /// Runs on a worker thread, as a host's scan engine does; the gauge marshals the events onto
    /// its UI thread itself.
    /// </summary>
    static void PlayScan(StandInHost host, string[] severities)
    {
      foreach (string severity in severities)
      {
        host.StartTest();
        host.AddIssue((Severity)Enum.Parse(typeof(Severity), severity));
        // Longer than the gauge's default interval of 1300 ms, so each issue is drawn.
        Thread.Sleep(2000);
      }
      host.EndScan();
    }
  }
}
