/*
 * Checks that the shared Strings instance gives the expected text for each id that is read, and an
 * empty string for an id it does not know.
 */
using Xunit;

namespace IssueGaugeExtension.Tests
{
  public class StringsTests
  {
    [Fact]
    public void GetStringGivesTheTextOfEachIdTheCodeReadsAndEmptyForAnUnknownId()
    {
      Strings strings = Strings.Instance;
      Assert.Equal("Issue Gauge", strings.GetString("IssueGauge"));
      Assert.Equal("The number of issues found, per severity", strings.GetString("Description"));
      Assert.Equal("High", strings.GetString("High"));
      Assert.Equal("Medium", strings.GetString("Medium"));
      Assert.Equal("Low", strings.GetString("Low"));
      Assert.Equal("Info", strings.GetString("Info"));
      Assert.Equal("Issues by severity", strings.GetString("labelTitle"));
      // Title is checked after string.Format with a count of 7, so this checks the formatted
      // result rather than the raw text.
      Assert.Equal("Total: 7", string.Format(strings.GetString("Title"), 7));
      // An unknown id must give an empty string, not null and not an exception.
      Assert.Equal("", strings.GetString("NoSuchId"));
    }
  }
}
