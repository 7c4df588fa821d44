/*
 * Splits a set of shots into field goals and free throws and stores made and attempted counts for
 * each, with percentages computed on every read. A shot with a Location counts as a field goal and
 * is then sorted into twos or threes by its Points value; a shot without one counts as a free
 * throw. Subclasses hand their shots to the protected constructor, which fills all counts once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ShotReports
{
    public class BaseShotReportTeamModel
    {
        public int FieldGoalsMade { get; set; }

        public int FieldGoalsAttempted { get; set; }

        public int FieldGoalsPercentage => GetPercentage(FieldGoalsMade, FieldGoalsAttempted);

        public int TwoPointersMade { get; set; }

        public int TwoPointersAttempted { get; set; }

        public int TwoPointersPercentage => GetPercentage(TwoPointersMade, TwoPointersAttempted);

        public int ThreePointersMade { get; set; }

        public int ThreePointersAttempted { get; set; }

        public int ThreePointersPercentage => GetPercentage(ThreePointersMade, ThreePointersAttempted);

        public int FreeThrowsMade { get; set; }

        public int FreeThrowsAttempted { get; set; }

        public int FreeThrowsPercentage => GetPercentage(FreeThrowsMade, FreeThrowsAttempted);

        protected BaseShotReportTeamModel(IEnumerable<ShotInfo> shotsCollection)
        {
            // The input is materialized once so the filters below don't enumerate the caller's
            // sequence again.
            var shotsArray = shotsCollection.ToArray();

            List<ShotInfo> shotsWithInfo = shotsArray.Where(s => s.Location != null).ToList();
            List<ShotInfo> shotsWithoutInfo = shotsArray.Where(s => s.Location == null).ToList();
            List<ShotInfo> twoPoints = shotsWithInfo.Where(fg => fg.Location.Points == ScoringPointsDto.Two).ToList();
            List<ShotInfo> threePoints = shotsWithInfo.Where(fg => fg.Location.Points == ScoringPointsDto.Three).ToList();

            // Field goal totals include every located shot, even one whose Points is neither two
            // nor three.
            FieldGoalsMade = shotsWithInfo.Count(fg => fg.IsMade);
            FieldGoalsAttempted = shotsWithInfo.Count;

            TwoPointersMade = twoPoints.Count(tp => tp.IsMade);
            TwoPointersAttempted = twoPoints.Count;

            ThreePointersMade = threePoints.Count(tp => tp.IsMade);
            ThreePointersAttempted = threePoints.Count;

            FreeThrowsMade = shotsWithoutInfo.Count(ft => ft.IsMade);
            FreeThrowsAttempted = shotsWithoutInfo.Count;
        }

        private static int GetPercentage(int made, int attempted)
        {
            // Zero attempts give 0 instead of dividing by zero; otherwise the ratio is rounded,
            // e.g. 2 of 3 gives 66.67, reported as 67.
            return attempted == 0 ? 0 : (int)Math.Round((double)made / attempted * 100);
        }
    }
}
