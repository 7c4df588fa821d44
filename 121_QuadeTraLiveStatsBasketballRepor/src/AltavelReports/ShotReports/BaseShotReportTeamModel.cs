/*
 * Splits a team's shots into field goals, two-pointers, three-pointers and free throws, and keeps
 * made and attempted counts with a rounded percentage for each. The constructor computes all
 * counts once from the collection. The percentages are recomputed from the current counts on every
 * read, so changing a count through its setter also changes its percentage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ReportingService.ExtensionMethods;
using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;


namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.ShotReports
{
    public class BaseShotReportTeamModel
    {
        public int FieldGoalsMade { get; set; }
        public int FieldGoalsAttempted { get; set; }
        public int FieldGoalsPercentage
        {
            get
            {
                return GetPercentage(FieldGoalsMade, FieldGoalsAttempted);
            }
        }

        public int TwoPointersMade { get; set; }
        public int TwoPointersAttempted { get; set; }
        public int TwoPointersPercentage
        {
            get
            {
                return GetPercentage(TwoPointersMade, TwoPointersAttempted);
            }
        }

        public int ThreePointersMade { get; set; }
        public int ThreePointersAttempted { get; set; }
        public int ThreePointersPercentage
        {
            get
            {
                return GetPercentage(this.ThreePointersMade, ThreePointersAttempted);
            }
        }

        public int FreeThrowsMade { get; set; }
        public int FreeThrowsAttempted { get; set; }
        public int FreeThrowsPercentage
        {
            get
            {
                return GetPercentage(FreeThrowsMade, FreeThrowsAttempted);
            }
        }


        protected BaseShotReportTeamModel(IEnumerable<ShotInfo> shotsCollection)
        {
            // Materialized once so the filters below do not enumerate the source again.
            var shots = shotsCollection.ToArray();
            var fieldGoals = shots.Where(s=>s.Location!=null).ToList();
            // A shot without a Location is treated as a free throw. Field goals whose Points is
            // neither Two nor Three count only toward the field-goal totals.
            var freeThrows = shots.Where(s => s.Location == null).ToList();
            var twoPointers = fieldGoals.Where(fg => fg.Location.Points == ScoringPointsDto.Two).ToList();
            var threePointers = fieldGoals.Where(fg => fg.Location.Points == ScoringPointsDto.Three).ToList();

            this.FieldGoalsMade = fieldGoals.Count(fg => fg.IsMade);
            this.FieldGoalsAttempted = fieldGoals.Count;

            this.TwoPointersMade = twoPointers.Count(tp=>tp.IsMade);
            this.TwoPointersAttempted = twoPointers.Count;

            this.ThreePointersMade = threePointers.Count(tp => tp.IsMade);
            this.ThreePointersAttempted = threePointers.Count;

            this.FreeThrowsMade = freeThrows.Count(ft => ft.IsMade);
            this.FreeThrowsAttempted = freeThrows.Count;
        }


        private static int GetPercentage(int made, int attempted)
        {
            if (attempted == 0)
            {
                return 0;
            }
            // Math.Round rounds halves to even, so 1 of 8 (12.5) gives 12 and 3 of 8 (37.5) gives
            // 38. Zero attempts returns 0 instead of dividing.
            return (int)Math.Round((made / (double) attempted) * 100);
        }

    }
}
