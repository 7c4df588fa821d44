using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Football.Hubs.Reporting
{
    /// <summary>
    /// Callback to reporting clients for a finished report.
    /// </summary>
    public interface IReportingHubClient
    {
        Task OnReportGenerated(string fixtureId, ReportViewModel model);
    }
}
