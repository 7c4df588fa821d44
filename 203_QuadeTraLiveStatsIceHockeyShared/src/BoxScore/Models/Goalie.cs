/*
 * Holds one goalie's box-score figures for a game. GoalsAllowed and Saves are summed from
 * per-period arrays on every read, and the other counts are plain values with internal setters.
 * ClearStats resets every stat and resizes the per-period arrays to a given period count. PlayerId
 * and the linked Player stay as they were.
 */
using System;
using System.Linq;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models
{
    public class Goalie : IGoalieStats
    {
        /// <summary>
        /// Empty arrays make GoalsAllowed and Saves read 0 until ClearStats first sizes them.
        /// </summary>
        public Goalie()
        {
            GoalsAllowedPerPeriod = new int[0];
            SavesPerPeriod = new int[0];
        }

        public Guid PlayerId { get; internal set; }

        public Player Player { get; internal set; }

        public bool IsGoalieOnRecord { get; internal set; }

        /// <summary>
        /// Recomputed from the array on each read; for example, per-period values 1, 0 and 2 give
        /// 3.
        /// </summary>
        public int GoalsAllowed => GoalsAllowedPerPeriod.Sum();

        public int[] GoalsAllowedPerPeriod { get; internal set; }

        public int PowerPlayGoalsAllowed { get; internal set; }

        public int ShortHandedGoalsAllowed { get; internal set; }

        public int PenaltyShotSituations { get; internal set; }

        public int PenaltyShotsAllowed { get; internal set; }

        public int ShootoutGoalsAllowed { get; internal set; }

        public int EmptyNetGoalsAllowed { get; internal set; }

        public int UnassistedGoalsAllowed { get; internal set; }

        public int HatTrickGoalsAllowed { get; internal set; }

        public int GameWinningGoalsAllowed { get; internal set; }

        public int OverTimeGoalsAllowed { get; internal set; }

        public int FirstGoalsAllowed { get; internal set; }

        public int DelayedPenaltyGoalsAllowed { get; internal set; }

        public int GameTyingGoalsAllowed { get; internal set; }

        public int Saves => SavesPerPeriod.Sum();

        public int[] SavesPerPeriod { get; internal set; }

        public int Substitutions { get; internal set; }

        public TimeSpan TimeOnIce { get; internal set; }

        /// <summary>
        /// These two internal nullable values are set to null together by ClearStats, along with
        /// TimeOnIce going back to zero.
        /// </summary>
        internal TimeSpan? OnIceFromGameClock { get; set; }

        internal int? OnIceFromPeriodSequenceNumber { get; set; }

        /// <summary>
        /// Replaces each per-period array with a zeroed array of periodCount entries, so a count of
        /// 3 gives length 3 and totals of 0; a negative count makes the allocation throw.
        /// </summary>
        internal void ClearStats(int periodCount)
        {
            IsGoalieOnRecord = false;
            GoalsAllowedPerPeriod = new int[periodCount];
            PowerPlayGoalsAllowed = 0;
            ShortHandedGoalsAllowed = 0;
            PenaltyShotSituations = 0;
            PenaltyShotsAllowed = 0;
            SavesPerPeriod = new int[periodCount];
            Substitutions = 0;
            TimeOnIce = TimeSpan.Zero;
            OnIceFromGameClock = null;
            OnIceFromPeriodSequenceNumber = null;
            EmptyNetGoalsAllowed = 0;
            UnassistedGoalsAllowed = 0;
            HatTrickGoalsAllowed = 0;
            GameWinningGoalsAllowed = 0;
            OverTimeGoalsAllowed = 0;
            FirstGoalsAllowed = 0;
            DelayedPenaltyGoalsAllowed = 0;
            GameTyingGoalsAllowed = 0;
            ShootoutGoalsAllowed = 0;
        }
    }
}
