/*
 * Adds per-area shooting figures to the team totals, with one AreaInfo for each court area that
 * has at least one field goal.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ReportingService.ExtensionMethods;
using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;


namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.ShotReports
{
    public class ShotAreaTeamModel:BaseShotReportTeamModel
    {
        public IEnumerable<AreaInfo> AreaInfos { get; }

        public ShotAreaTeamModel(ShotInfo[] shotsCollection) 
            : base(shotsCollection)
        {
            this.AreaInfos = CalculateAreaInfos(shotsCollection);
            
        }

        private static IEnumerable<AreaInfo> CalculateAreaInfos(IEnumerable<ShotInfo> shots)
        {
            var areas = new List<AreaInfo>();

            // Areas are listed in the order their first shot appears, and each shot triggers a
            // linear search of the areas found so far. Free throws have no Location, so they are
            // skipped.
            foreach (var shot in shots)
            {
                if (shot.Location != null)
                {
                    var area = areas.FirstOrDefault(ai => ai.Area == shot.Location.Area);
                    if (area == null)
                    {
                        area = new AreaInfo(shot.Location.Area);
                        areas.Add(area);
                    }
                    // The area was matched or created from this same shot, so AddShot's area check
                    // passes.
                    area.AddShot(shot);
                }
            }
            return areas;
        }
    }

}
