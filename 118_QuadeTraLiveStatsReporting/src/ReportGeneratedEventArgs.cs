/*
 * Event data for a generated report: the fixture it belongs to, its name and its PDF bytes, all
 * fixed at construction and exposed read-only.
 */
namespace QuadeTra.LiveStats.Reporting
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
