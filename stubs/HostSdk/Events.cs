// Stand-in for the host's SDK, which can't be had here: the arguments of the scan's events,
// written from the calls that the extension makes.
using System;

namespace Watchfire.AppScan.Events
{
  public class LoadStartingEventArgs : EventArgs
  {
  }

  public class LoadEndedEventArgs : EventArgs
  {
  }

  public class ResetScanDataEventArgs : EventArgs
  {
  }

  public class ScanEndedEventArgs : EventArgs
  {
  }

  public class TestStartingEventArgs : EventArgs
  {
  }
}

namespace Watchfire.AppScan.Scan.Events
{
  public class IssueEventArgs : EventArgs
  {
  }

  public class TestEventArgs : EventArgs
  {
  }

  public class IssueTypeSeverityChangedEventArgs : EventArgs
  {
  }
}
