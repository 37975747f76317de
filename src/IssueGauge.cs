/*
 * Keeps a dashboard gauge of issue counts by severity in step with the scanner. Load subscribes to
 * scan and scan-data events, adds a UserControlPanel to the dashboard and creates a timer that
 * runs from the start of testing until the scan ends. Every handler first re-posts itself to the
 * panel's UI thread. It then either resets the panel (load start, data reset) or recounts the
 * issues and pushes the totals to the panel. updateInterval reads the refresh period and an off
 * switch from the current user's registry, and it runs again on every tick, so edits take effect
 * during a scan.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Watchfire.AppScan.Extensions;
using Watchfire.AppScan;
using Watchfire.AppScan.Scan.Data;
using Watchfire.AppScan.Events;
using Watchfire.AppScan.Scan.Events;
using Watchfire.AppScan.Scan;


namespace IssueGaugeExtension {

  public class IssueGauge : IExtensionLogic
  {
    private UserControlPanel gaugePanel;
    private IAppScan appscan;
    private System.Windows.Forms.Timer timer;
    /// <summary>
    /// Total from the last push to the panel; UpdateSeverity skips redrawing while a recount equals
    /// it, and load start and data reset set it to 0 so the next nonzero count redraws.
    /// </summary>
    private int lastNumberOfIssues;
    /// <summary>
    /// Timer period in milliseconds, replaced by updateInterval from the registry; 1300 is used
    /// when no value is stored.
    /// </summary>
    private int refreshInterval = 1300;
    /// <summary>
    /// Set by a negative registry value; it stops UpdateSeverity but not UpdateSeverityAfterChange.
    /// </summary>
    private bool disableIssueGauge;

    #region Interface implementation
    /// <summary>
    /// Returns null, giving the host no update information for this extension.
    /// </summary>
    ExtensionVersionInfo IExtensionLogic.GetUpdateData(Edition edition, Version targetAppVersion)
    {
        return null;
    }

    void IExtensionLogic.Load(IAppScan appScan, IAppScanGui appScanGui, string extensionDir)
    {
        appscan = appScan;

        appscan.Scan.LoadStarting += new System.EventHandler<LoadStartingEventArgs>(this.Scan_LoadStarting);
        appscan.Scan.LoadEnded += new System.EventHandler<LoadEndedEventArgs>(this.Scan_LoadEnded);
        appscan.Scan.ScanDataReset += new System.EventHandler<ResetScanDataEventArgs>(this.Scan_ScanDataReset);
        appscan.Scan.ScanData.IssueRemoved += new System.EventHandler<IssueEventArgs>(this.ScanData_IssueRemoved);
        appscan.Scan.ScanData.VariantToBeRemoved += new System.EventHandler<TestEventArgs>(this.ScanData_VariantToBeRemoved);
        appscan.Scan.ScanEnded += new System.EventHandler<ScanEndedEventArgs>(this.Scan_ScanEnded);
        appscan.Scan.TestStarting += new System.EventHandler<TestStartingEventArgs>(this.Scan_TestStarting);
        appscan.Scan.ScanData.IssueTypeSeverityChanged += new System.EventHandler<IssueTypeSeverityChangedEventArgs>(this.ScanData_IssueTypeSeverityChanged);

        gaugePanel = new UserControlPanel();
        DashboardPanel panel= new DashboardPanel(Strings.Instance.GetString("IssueGauge"), gaugePanel, Strings.Instance.GetString("Description")); 

        appScanGui.DashboardPanels.Add(panel);
       
        // A Windows Forms timer raises Tick on the UI thread, so timer_Tick reaches the panel
        // without marshaling; only Scan_TestStarting starts it.
        timer = new System.Windows.Forms.Timer();
        updateInterval();
        timer.Interval = refreshInterval;
        timer.Tick += new EventHandler(this.timer_Tick);
    }
    #endregion

    /// <summary>
    /// Static, so every instance shares it; it guards the recount so that a call arriving while
    /// another holds it returns at once.
    /// </summary>
    static private object updateLock = new System.Object();

    public void UpdateSeverity()
    {
        if (disableIssueGauge) return;
        // TryEnter skips this update instead of blocking; the next tick or event picks up the
        // change.
        if (!Monitor.TryEnter(updateLock)) return;
        int total = 0;
        if (appscan.Scan.ScanData.AppTreeRoot != null)
            total = appscan.Scan.ScanData.AppTreeRoot.GetIssues().Count;
        // Redraws only when the total changed, so a tick with an unchanged count costs one count
        // and no animation.
        if (total != lastNumberOfIssues)
        {
            lastNumberOfIssues = total;
            gaugePanel.UpdateSeverity(total,appscan.Scan.ScanData.getNIssues(Severity.HighSev), appscan.Scan.ScanData.getNIssues(Severity.MediumSev), appscan.Scan.ScanData.getNIssues(Severity.LowSev), appscan.Scan.ScanData.getNIssues(Severity.InfoSev));
        }
        Monitor.Exit(updateLock);
    }

    /// <summary>
    /// Same recount as UpdateSeverity, but it always pushes to the panel and ignores the disable
    /// flag, because a severity change moves issues between bars while the total stays the same.
    /// </summary>
    public void UpdateSeverityAfterChange()
    {
        if (!Monitor.TryEnter(updateLock)) return;
        int total = 0;
        if (appscan.Scan.ScanData.AppTreeRoot != null)
            total = appscan.Scan.ScanData.AppTreeRoot.GetIssues().Count;
        gaugePanel.UpdateSeverity(total, appscan.Scan.ScanData.getNIssues(Severity.HighSev), appscan.Scan.ScanData.getNIssues(Severity.MediumSev), appscan.Scan.ScanData.getNIssues(Severity.LowSev), appscan.Scan.ScanData.getNIssues(Severity.InfoSev));
        Monitor.Exit(updateLock);
    }

    private void Scan_TestStarting(object sender, TestStartingEventArgs e)
    {
        // Scan events may arrive off the UI thread; the handler re-posts itself with the same
        // arguments to the panel's thread and returns, so the body below runs on that thread.
        if (gaugePanel.InvokeRequired)
        {
            gaugePanel.BeginInvoke(new System.EventHandler<TestStartingEventArgs>(this.Scan_TestStarting), new object[] { sender, e });
            return;
        }
        timer.Start();
    }

    private void Scan_ScanEnded(object sender, ScanEndedEventArgs e)
    {
        if (gaugePanel.InvokeRequired)
        {
            gaugePanel.BeginInvoke(new System.EventHandler<ScanEndedEventArgs>(this.Scan_ScanEnded), new object[] { sender, e });
            return;
        }
        // Stops polling, then does a final count so the gauge shows the finished scan.
        timer.Stop();
        lock(updateLock);
        UpdateSeverity();
    }

    private void timer_Tick(object sender, EventArgs e)
    {
        UpdateSeverity();
        // Re-reading the registry on each tick lets a new interval or on/off value apply without a
        // restart.
        updateInterval();
    }

    private void Scan_LoadStarting(object sender, LoadStartingEventArgs e)
    {
        if (gaugePanel.InvokeRequired)
        {
            gaugePanel.BeginInvoke(new System.EventHandler<LoadStartingEventArgs>(this.Scan_LoadStarting), new object[] { sender, e });
            return;
        }
        lastNumberOfIssues = 0;
        gaugePanel.Reset();
    }

    private void Scan_LoadEnded(object sender, LoadEndedEventArgs e)
    {
        if (gaugePanel.InvokeRequired)
        {
            gaugePanel.BeginInvoke(new System.EventHandler<LoadEndedEventArgs>(this.Scan_LoadEnded), new object[] { sender, e });
            return;
        }
        UpdateSeverity();
    }

    private void ScanData_VariantToBeRemoved(object sender, TestEventArgs e)
    {
        if (gaugePanel.InvokeRequired)
        {
            gaugePanel.BeginInvoke(new System.EventHandler<TestEventArgs>(this.ScanData_VariantToBeRemoved), new object[] { sender, e });
            return;
        }
        UpdateSeverity();
    }

    private void ScanData_IssueRemoved(object sender, IssueEventArgs e)
    {
        if (gaugePanel.InvokeRequired)
        {
            gaugePanel.BeginInvoke(new System.EventHandler<IssueEventArgs>(this.ScanData_IssueRemoved), new object[] { sender, e });
            return;
        }
        UpdateSeverity();
    }

    private void ScanData_IssueTypeSeverityChanged(object sender, IssueTypeSeverityChangedEventArgs e)
    {
        if (gaugePanel.InvokeRequired) {
            gaugePanel.BeginInvoke(new System.EventHandler<IssueTypeSeverityChangedEventArgs>(this.ScanData_IssueTypeSeverityChanged), new object[] { sender, e });
            return;
        }
        UpdateSeverityAfterChange();
    }

    private void Scan_ScanDataReset(object sender, ResetScanDataEventArgs e)
    {
        if (gaugePanel.InvokeRequired)
        {
            gaugePanel.BeginInvoke(new System.EventHandler<ResetScanDataEventArgs>(this.Scan_ScanDataReset), new object[] { sender, e });
            return;
        }
        lastNumberOfIssues = 0;
        gaugePanel.Reset();
    }

    /// <summary>
    /// IssueGaugeInterval under the current user: -2000 disables the gauge with a 2000 ms period,
    /// 500 enables it with 500 ms, and 0 keeps both settings. A missing key changes nothing, and
    /// any exception, such as from a value that is not an integer, is discarded, leaving the
    /// settings as they were.
    /// </summary>
    private void updateInterval() {
         try {
             string keyPath = @"SOFTWARE\Watchfire\AppScan";
             string value = "IssueGaugeInterval";
            using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
            if (rk != null) {         
                int ri = (int)rk.GetValue(value, 1300);
                if (ri < 0) { 
                    // negative values turns this extension off
                    disableIssueGauge = true;
                    refreshInterval = -ri;
                } else if (ri > 0) {
                    disableIssueGauge = false;
                    refreshInterval = ri;
                }
                rk.Close();
                // A value of 0 changes nothing, keeping the old settings.
                if (timer != null && timer.Interval != refreshInterval)
                    timer.Interval = refreshInterval;
            }
         } catch (Exception) {
         }
    }
  }
}
