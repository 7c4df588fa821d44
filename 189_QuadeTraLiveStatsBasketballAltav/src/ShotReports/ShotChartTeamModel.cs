/*
 * Keeps a copy of the team's shots beside the inherited totals for charting; the made and missed
 * lists are rebuilt on each read and skip shots without a Location.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ShotReports
{
    public class ShotChartTeamModel : BaseShotReportTeamModel
    {
        public ShotInfo[] Shots { get; set; }

        public ShotInfo[] MadeFieldGoals => Shots.Where(s => s.Location != null && s.IsMade).ToArray();

        public ShotInfo[] MissedFieldGoals => Shots.Where(s => s.Location != null && !s.IsMade).ToArray();

        public ShotChartTeamModel(ShotInfo[] shotsCollection)
            : base(shotsCollection)
        {
            Shots = shotsCollection.ToArray();
        }
    }
}
