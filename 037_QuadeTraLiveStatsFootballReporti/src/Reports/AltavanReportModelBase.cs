using QuadeTra.LiveStats.Football.ReportingService.DataContracts;
using FootballTeamId = QuadeTra.LiveStats.Football.Domain.Events.TeamId;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports
{
    /// <summary>
    /// Adds home and away team ids for the Altavan templates; nothing shown here sets them.
    /// </summary>
    public class AltavanReportModelBase : ReportModelBase
    {
        public FootballTeamId HomeTeamId { get; set; }

        public FootballTeamId AwayTeamId { get; set; }
    }
}
