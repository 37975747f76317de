// Stand-in for the host application, which can't be had here: one plain host over an in-memory
// list of issues. It raises only the events that the example host plays.
using System;
using System.Collections.Generic;
using Watchfire.AppScan;
using Watchfire.AppScan.Events;
using Watchfire.AppScan.Scan;
using Watchfire.AppScan.Scan.Data;
using Watchfire.AppScan.Scan.Events;

namespace HostSdk
{
  public class StandInHost : IAppScan, IAppScanGui, IScan, IScanData, IAppTreeNode
  {
    // Issues are added by the scan's thread and counted on the UI thread.
    private readonly List<Issue> issues = new List<Issue>();
    private readonly List<DashboardPanel> dashboardPanels = new List<DashboardPanel>();

    public event EventHandler<LoadStartingEventArgs> LoadStarting;
    public event EventHandler<LoadEndedEventArgs> LoadEnded;
    public event EventHandler<ResetScanDataEventArgs> ScanDataReset;
    public event EventHandler<ScanEndedEventArgs> ScanEnded;
    public event EventHandler<TestStartingEventArgs> TestStarting;
    public event EventHandler<IssueEventArgs> IssueRemoved;
    public event EventHandler<TestEventArgs> VariantToBeRemoved;
    public event EventHandler<IssueTypeSeverityChangedEventArgs> IssueTypeSeverityChanged;

    public IScan Scan { get { return this; } }

    public IList<DashboardPanel> DashboardPanels { get { return dashboardPanels; } }

    public IScanData ScanData { get { return this; } }

    public IAppTreeNode AppTreeRoot { get { return this; } }

    public ICollection<Issue> GetIssues()
    {
      lock (issues)
        return issues.ToArray();
    }

    public int getNIssues(Severity severity)
    {
      lock (issues)
        return issues.FindAll(issue => issue.Severity == severity).Count;
    }

    public void AddIssue(Severity severity)
    {
      lock (issues)
        issues.Add(new Issue(severity));
    }

    public void StartTest()
    {
      TestStarting?.Invoke(this, new TestStartingEventArgs());
    }

    public void EndScan()
    {
      ScanEnded?.Invoke(this, new ScanEndedEventArgs());
    }
  }
}
