/*
 * Event data for a generated report: the fixture it belongs to, its name and its raw bytes, all
 * read-only after construction.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService
{
  public class ReportGeneratedEventArgs : EventArgs
  {
    public string FixtureId { get; }

    public string ReportName { get; }

    public byte[] ReportBytes { get; }

    public ReportGeneratedEventArgs(string fixtureId, string reportName, byte[] reportBytes)
    {
      FixtureId = fixtureId;
      ReportName = reportName;
      ReportBytes = reportBytes;
    }
  }
}
