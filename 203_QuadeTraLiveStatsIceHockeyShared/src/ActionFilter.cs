using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators
{
    /// <summary>
    /// Used to filter a sequence of game actions by period and game clock
    /// </summary>
    public class ActionFilter
    {
        /// <summary>
        /// Leaves IncludedPeriods null, so the starting and ending period members and both Is...
        /// checks throw until IncludedPeriods is set.
        /// </summary>
        public ActionFilter()
        {
        }

        /// <summary>
        /// Includes all actions up until, and including, <paramref name="lastActionIncluded"/>
        /// </summary>
        /// <param name="lastActionIncluded">
        /// The last action to be included in this filter
        /// </param>
        public ActionFilter(IGameAction lastActionIncluded)
        {
            // An action with no period gives null periods; otherwise one period is built from the
            // action's own period fields and marked Live.
            IncludedPeriods = lastActionIncluded.PeriodId is null
                                  ? null
                                  : new Dictionary<Guid, Period>
                                  {
                                      { lastActionIncluded.PeriodId.Value, 
                                            new Period(lastActionIncluded.PeriodId.Value, 
                                                       lastActionIncluded.PeriodSequenceNumber, 
                                                       lastActionIncluded.PeriodNumber, 
                                                       PeriodState.Active, 
                                                       lastActionIncluded.PeriodType) } 
                                  };
            // Only the end is bounded here; StartingGameClock stays null and Ruleset is not set,
            // so IsGameStartIncluded cannot be evaluated.
            EndingGameClock = lastActionIncluded.GameClock;
        }

        /// <summary>
        /// Clocks are in milliseconds, so 1200000 becomes 20 minutes. Sequence numbers that match
        /// no period are dropped without error.
        /// </summary>
        public ActionFilter(Ruleset ruleset, Period[] periods, int[] includedPeriodSequenceNumbers, int startGameClock, int endGameClock)
        {
            // ToDictionary throws if two matching periods share an Id.
            IncludedPeriods = periods.Where(x => includedPeriodSequenceNumbers.Contains(x.SequenceNumber))
                                     .ToDictionary(x => x.Id, x => x);
            StartingGameClock = TimeSpan.FromMilliseconds(startGameClock);
            EndingGameClock = TimeSpan.FromMilliseconds(endGameClock);
            Ruleset = ruleset;
        }

        public Dictionary<Guid, Period> IncludedPeriods { get; set; }

        public TimeSpan? StartingGameClock { get; set; }

        public TimeSpan EndingGameClock { get; set; }

        public Ruleset Ruleset { get; set; }

        /// <summary>
        /// Min throws on an empty dictionary, as happens when no sequence number matched.
        /// </summary>
        public int StartingPeriodSequenceNumber => IncludedPeriods.Values.Min(x => x.SequenceNumber);

        /// <summary>
        /// The id of the first period in the filter
        /// </summary>
        public Guid StartingPeriodId => IncludedPeriods.FirstOrDefault(x => x.Value.SequenceNumber == StartingPeriodSequenceNumber).Key;
        
        /// <summary>
        /// Max throws on an empty dictionary; with one period, start and end are the same period.
        /// </summary>
        public int EndingPeriodSequenceNumber => IncludedPeriods.Values.Max(x => x.SequenceNumber);

        /// <summary>
        /// The periodId of the last period in the filter
        /// </summary>
        public Guid EndingPeriodId => IncludedPeriods.FirstOrDefault(x => x.Value.SequenceNumber == EndingPeriodSequenceNumber).Key;

        /// <summary>
        /// Whether the start of the game is included in this filter
        /// </summary>
        public bool IsGameStartIncluded => GameStartIncluded();

        /// <summary>
        /// Whether any shootouts are included in this filter
        /// </summary>
        public bool IsShootoutsIncluded => ShootoutsIncluded();

        /// <summary>
        /// The game start counts as covered only if the range begins in sequence 1 exactly at that
        /// period's full length, since the clock counts down.
        /// </summary>
        private bool GameStartIncluded()
        {
            var includesFirstPeriod = StartingPeriodSequenceNumber == 1;
            // A null StartingGameClock never equals a TimeSpan, so this is false whenever no start
            // clock was given.
            var includesStartingGameClock = IncludedPeriods[StartingPeriodId].PeriodType is PeriodType.Regulation
                                                ? TimeSpan.FromMinutes(Ruleset.PeriodLengthMinutes) == StartingGameClock
                                                : TimeSpan.FromMinutes(Ruleset.OvertimeLengthMinutes) == StartingGameClock;
            return includesFirstPeriod && includesStartingGameClock;
        }

        /// <summary>
        /// True only when the range ends at clock zero of the last period played before a shootout.
        /// With 3 regular periods and 1 overtime it must end in sequence 4; with unlimited
        /// overtimes, in sequence 3.
        /// </summary>
        private bool ShootoutsIncluded()
        {
            if (EndingGameClock == TimeSpan.Zero)
            {
                return EndingPeriodSequenceNumber == Ruleset.NumberOfRegularPeriods + (Ruleset.UnlimitedOvertimesEnabled ? 0 : Ruleset.NumberOfOvertimePeriods);
            }

            return false;
        }
    }
}
