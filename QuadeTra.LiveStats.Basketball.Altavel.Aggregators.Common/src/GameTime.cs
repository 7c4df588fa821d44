/*
 * Pairs a clock reading with its elapsed match time. The match time is computed once in the
 * constructor through PeriodTime.CalculateMatchTime and does not change afterwards.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common
{
    /// <summary>
    /// When a game action happened: on the game clock (PeriodTime) and as time since tip-off
    /// (MatchTime) under the fixture's rules.
    /// </summary>
    public sealed class GameTime
    {
        public PeriodTime PeriodTime { get; }

        public TimeSpan MatchTime { get; }

        public GameTime(PeriodTime periodTime, GameRulesInfoDto gameRules)
        {
            Guard.ArgumentNotNull(periodTime, nameof(periodTime));
            Guard.ArgumentNotNull(gameRules, nameof(gameRules));

            PeriodTime = periodTime;
            MatchTime = periodTime.CalculateMatchTime(gameRules);
        }

        /// <summary>
        /// Builds the PeriodTime from the action's period number, overtime flag and game clock,
        /// then defers to the main constructor.
        /// </summary>
        public GameTime(GameActionTimeInfoDto gameActionTime, GameRulesInfoDto gameRules)
            : this(new PeriodTime(gameActionTime.Period.Number, gameActionTime.Period.IsOvertime, gameActionTime.GameTime), gameRules)
        {
        }

        public static GameTime GetMatchStartTime(GameRulesInfoDto gameRules)
        {
            // The clock shows the full period length in period 1, so the match time is
            // PeriodLength×0 + (PeriodLength − PeriodLength), which is zero.
            return new GameTime(new PeriodTime(1, false, gameRules.PeriodLength), gameRules);
        }
    }
}
