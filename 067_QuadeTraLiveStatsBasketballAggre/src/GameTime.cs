/*
 * Pairs a point on the game clock, a period plus its clock time, with the linear match time
 * derived from it under the given game rules. Each constructor rejects null inputs and computes
 * MatchTime once. Both paths end in MatchLinearTime on a GameActionTimeInfoDto: the PeriodTime
 * path reaches it through CalculateMatchTime.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.DataContracts;
using System;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common;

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

    public GameTime(GameActionTimeInfoDto gameActionTime, GameRulesInfoDto gameRules)
    {
        Guard.ArgumentNotNull(gameActionTime, nameof(gameActionTime));
        Guard.ArgumentNotNull(gameRules, nameof(gameRules));

        PeriodTime = new PeriodTime(gameActionTime.Period.Number, gameActionTime.Period.IsOvertime, gameActionTime.GameTime);
        MatchTime = gameActionTime.MatchLinearTime(gameRules);
    }

    public static GameTime GetMatchStartTime(GameRulesInfoDto gameRules)
    {
        Guard.ArgumentNotNull(gameRules, nameof(gameRules));

        // The clock counts down, so regular period 1 with the clock at the full period length is
        // the start of the match.
        return new GameTime(new PeriodTime(1, false, gameRules.PeriodLength), gameRules);
    }
}
