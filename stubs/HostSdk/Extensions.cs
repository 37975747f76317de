// Stand-in for the host's SDK, which can't be had here: the extension's entry point, written
// from the calls that the extension makes.
using System;

namespace Watchfire.AppScan.Extensions
{
  public enum Edition
  {
  }

  public class ExtensionVersionInfo
  {
  }

  public interface IExtensionLogic
  {
    ExtensionVersionInfo GetUpdateData(Edition edition, Version targetAppVersion);

    void Load(IAppScan appScan, IAppScanGui appScanGui, string extensionDir);
  }
}
