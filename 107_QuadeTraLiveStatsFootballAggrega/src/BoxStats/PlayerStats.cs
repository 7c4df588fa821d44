/*
 * Holds mutable per-player counters that callers fill in. A few totals are derived from them when
 * read.
 */
using System;

namespace QuadeTra.LiveStats.Football.Aggregators.BoxStats
{
    public class PlayerStats
    {
        public PlayerStats(int playerId)
        {
            PlayerId = playerId;
        }

        /// <summary>
        /// Open-play goals plus penalty goals; own goals are not part of this sum.
        /// </summary>
        public int ScoredGoals => Goals + PenaltyGoals;

        public int PlayerId { get; }

        public int PlayingMinutes { get; set; }

        public TimeSpan PlayingMinutesAsGoalKeeper { get; set; }

        public int Goals { get; set; }

        public int Assists { get; set; }

        public int GoalsAgainst { get; set; }

        public int Saves { get; set; }

        public int ShotsFaced { get; set; }

        public int TotalShots { get; set; }

        public int ShotOnGoal { get; set; }

        public int PenaltyKicks { get; set; }

        public int PenaltyGoals { get; set; }

        public int FoulsCommitted { get; set; }

        public int FoulsSuffered { get; set; }

        public int YellowCards { get; set; }

        public int TwoYellowsForRedCard { get; set; }

        /// <summary>
        /// Adds single yellows to second yellows that led to a red, e.g. 1 + 1 = 2.
        /// </summary>
        public int AllYellowCards => YellowCards + TwoYellowsForRedCard;

        public int RedCards { get; set; }
    }
}
