/*
 * Holds per-team totals and the per-player rows for one team. Most values are settable counters,
 * and a few are derived when read.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Aggregators.BoxStats
{
    public class TeamBoxStats
    {
        public TeamBoxStats(TeamId teamId)
        {
            TeamId = teamId;
            // Starts with an empty array rather than null, so callers can loop over it before any
            // players are assigned.
            PlayersStats = Array.Empty<PlayerStats>();
        }

        public TeamId TeamId { get; }

        /// <summary>
        /// Adds own goals by the opponent to the team's own scoring; for example 2 goals + 1
        /// penalty goal + 1 own goal gives 4.
        /// </summary>
        public int TotalGoals => ScoredGoals + OwnGoalsFor;

        public int ScoredGoals => Goals + PenaltyGoals;

        public int Assists { get; set; }

        public int Goals { get; set; }

        public int GoalsAgainst { get; set; }

        public int TotalShots { get; set; }

        public int ShotOnGoal { get; set; }

        public int TotalSavedShots { get; set; }

        /// <summary>
        /// Kept only as an alias that returns TotalSavedShots.
        /// </summary>
        [Obsolete("Use TotalSaveShots.")]
        public int SavedShots => TotalSavedShots;

        /// <summary>
        /// Stored apart from TotalSavedShots; no code here links the two values.
        /// </summary>
        public int TeamSavedShots { get; set; }

        public int ShotsFaced { get; set; }

        public int PenaltyKicks { get; set; }

        public int PenaltyGoals { get; set; }

        public int FoulsCommitted { get; set; }

        /// <summary>
        /// A separate counter from FoulsCommitted; nothing here derives one from the other.
        /// </summary>
        public int TeamFoulsCommitted { get; set; }

        public int FoulsSuffered { get; set; }

        public int YellowCards { get; set; }

        public int AllYellowCards => YellowCards + TwoYellowsForRedCard;

        public int RedCards { get; set; }

        public int TwoYellowsForRedCard { get; set; }

        public int OwnGoalsFor { get; set; }

        public int Corners { get; set; }

        public int Offsides { get; set; }

        public PlayerStats[] PlayersStats { get; set; }
    }
}
