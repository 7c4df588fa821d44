/*
 * Declares two asynchronous report callbacks. Neither takes a correlation id, and only
 * OnReportGenerated names a fixture.
 */
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.LiveStats.Hubs.ReportingStorage.Models;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.Reporting
{
    public interface IReportingHubClient
    {
        Task OnReportPublishStatusChanged(ReportStorageState status);

        Task OnReportGenerated(string fixtureId, Report model);
    }
}
