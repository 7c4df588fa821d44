/*
 * Keeps every shot of a team for plotting, along with the base totals, and derives the made and
 * missed field goals from those shots.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ReportingService.ExtensionMethods;
using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.ShotReports
{
    public class ShotChartTeamModel : BaseShotReportTeamModel
    {
        public ShotInfo[] Shots { get;  set; }
        public ShotInfo[] MadeFieldGoals
        {
            get
            {
                // Recomputed from Shots on each read. Free throws are left out because they have
                // no Location.
                return this.Shots.Where(s => s.Location != null && s.IsMade).ToArray();
            }
        }

        public ShotInfo[] MissedFieldGoals
        {
            get
            {
                return this.Shots.Where(s=>s.Location!=null && !s.IsMade).ToArray();
            }
        }

        public ShotChartTeamModel(ShotInfo[] shotsCollection) 
            : base(shotsCollection)
        {
            // This is a separate copy, so later changes to the caller's array do not reach Shots.
            this.Shots = shotsCollection.ToArray();

        }

    }
}
