/*
 * Holds the data a shot chart report renders: both teams, shot statistics split by halves, and
 * each team's shots.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.ShotChartReport
{
    public sealed class ShotChartModel : ReportModelBase
    {
        public ShotChartModel()
        {
            ShotsByHalves = new StatsByHalves();
            TeamOne = new Team();
            TeamTwo = new Team();
            // Every property starts non-null so a model left partly unfilled still renders;
            // TeamsShots is built from one empty shot array.
            TeamsShots = TeamsValue.Of<ShotReportModel[]>( Array.Empty<ShotReportModel>() );
        }

        public Team TeamOne { get; set; }
        public Team TeamTwo { get; set; }
        public StatsByHalves ShotsByHalves { get; set; }
        public TeamsValue<ShotReportModel[]> TeamsShots { get; set; }
    }
}
