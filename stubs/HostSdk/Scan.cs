// Stand-in for the host's SDK, which can't be had here: the scan and its data, written from the
// calls that the extension makes.
using System;
using System.Collections.Generic;
using Watchfire.AppScan.Events;
using Watchfire.AppScan.Scan.Data;
using Watchfire.AppScan.Scan.Events;

namespace Watchfire.AppScan.Scan
{
  public interface IScan
  {
    event EventHandler<LoadStartingEventArgs> LoadStarting;
    event EventHandler<LoadEndedEventArgs> LoadEnded;
    event EventHandler<ResetScanDataEventArgs> ScanDataReset;
    event EventHandler<ScanEndedEventArgs> ScanEnded;
    event EventHandler<TestStartingEventArgs> TestStarting;

    IScanData ScanData { get; }
  }
}

namespace Watchfire.AppScan.Scan.Data
{
  public enum Severity
  {
    HighSev,
    MediumSev,
    LowSev,
    InfoSev
  }

  public class Issue
  {
    public Issue(Severity severity)
    {
      Severity = severity;
    }

    public Severity Severity { get; private set; }
  }

  public interface IAppTreeNode
  {
    ICollection<Issue> GetIssues();
  }

  public interface IScanData
  {
    event EventHandler<IssueEventArgs> IssueRemoved;
    event EventHandler<TestEventArgs> VariantToBeRemoved;
    event EventHandler<IssueTypeSeverityChangedEventArgs> IssueTypeSeverityChanged;

    IAppTreeNode AppTreeRoot { get; }

    int getNIssues(Severity severity);
  }
}
