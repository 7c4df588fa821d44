/*
 * Per-play tackle record that splits yardage among tacklers: solo tackles take the full distance,
 * assisted ones share it, and an assisted tackle counts as half a tackle.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class TackleStatistics : BasePlayStatisticsModel
    {
        public bool Solo { get; set; }

        public bool Assisted { get; set; }

        public bool PrimaryTackler { get; set; }

        public bool Sacked { get; set; }

        public int? Distance { get; set; }

        public Guid ActionId { get; set; }

        public TackleStatistics(TeamId teamId, PlayerOrTeam playerOrTeam) : base(teamId, playerOrTeam)
        { }

        public TackleStatistics(TeamId teamId, PlayerOrTeam playerOrTeam, Guid actionId) : base(teamId, playerOrTeam)
        {
            ActionId = actionId;
        }

        public bool IsTackleForLoss()
        {
            // A null distance is never a loss; only negative yardage counts.
            return Distance.HasValue && Distance.Value < 0;
        }

        public int GetTackledDistance()
        {
            if (!Distance.HasValue) { return 0; }

            var distance = System.Math.Abs(Distance.Value);

            if (Solo) { return distance; }

            if (Assisted)
            {
                // Halves the absolute distance, rounding up for the primary tackler and down
                // otherwise, so 7 yards gives 4 and 3, which sum back to 7.
                return PrimaryTackler
                    ? (int)System.Math.Ceiling(distance / 2.0)
                    : (int)System.Math.Floor(distance / 2.0);
            }

            // A tackle flagged neither solo nor assisted also takes the full distance.
            return distance;
        }

        public double GetTackleValue()
        {
            return Assisted ? 0.5 : 1;
        }
    }
}
