/*
 * Adds a per-area breakdown to the inherited team shot totals: located shots are grouped by court
 * area, with one AreaInfo per distinct area in order of first appearance, while shots without a
 * Location (free throws) are left out.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ShotReports
{
    public class ShotAreaTeamModel : BaseShotReportTeamModel
    {
        public IEnumerable<AreaInfo> AreaInfos { get; }

        public ShotAreaTeamModel(ShotInfo[] shotsCollection)
            : base(shotsCollection)
        {
            AreaInfos = CalculateAreaInfos(shotsCollection);
        }

        private static IEnumerable<AreaInfo> CalculateAreaInfos(IEnumerable<ShotInfo> shots)
        {
            var areaInfos = new List<AreaInfo>();
            foreach (var shot in shots)
            {
                if (shot.Location != null)
                {
                    // A linear search by area keeps the list free of duplicates; the matching
                    // AreaInfo then counts the shot.
                    var area = areaInfos.FirstOrDefault(ai => ai.Area == shot.Location.Area);
                    if (area == null)
                    {
                        area = new AreaInfo(shot.Location.Area);
                        areaInfos.Add(area);
                    }

                    area.AddShot(shot);
                }
            }

            return areaInfos;
        }
    }
}
