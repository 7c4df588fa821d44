/*
 * Client callback delivering a generated report model for one fixture identifier.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Reporting
{
    public interface IReportingHubClient
    {
        void OnReportGenerated(string fixtureId, ReportViewModel model);
    }
}
