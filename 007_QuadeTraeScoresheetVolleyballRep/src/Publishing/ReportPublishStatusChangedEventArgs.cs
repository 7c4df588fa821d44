/*
 * Immutable payload naming the fixture whose report publishing changed and the status it moved to.
 */
namespace QuadeTra.eScoresheet.Volleyball.Reporting.Publishing
{
    public class ReportPublishStatusChangedEventArgs
    {
        public string FixtureId { get; }
        public ReportPublishStatus Status { get; }

        public ReportPublishStatusChangedEventArgs(string fixtureId, ReportPublishStatus status)
        {
            FixtureId = fixtureId;
            Status = status;
        }
    }
}
