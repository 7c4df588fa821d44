/*
 * Contract for asynchronously publishing a generated report's bytes for a given match.
 */
using System.Threading.Tasks;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.Publishing
{
    public interface IReportPublisher
    {
        Task PublishReport(int matchId, ReportBytes reportBytes);
    }
}
