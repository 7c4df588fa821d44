/*
 * Asynchronous client callbacks for a report's publish status changing and for a generated report
 * for a fixture.
 */
using QuadeTra.LiveStats.Hubs.ReportingStorage.Models;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
    public interface IReportingHubClient
    {
        Task OnReportPublishStatusChanged(ReportStorageState status);

        Task OnReportGenerated(string fixtureId, ReportViewModel model);
    }
}
