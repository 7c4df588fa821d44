/*
 * Bundles one fixture's action log, state and setup values and estimates the latest known game
 * time from them. The estimate starts from the game clock, ticking it forward by wall-clock time
 * while it runs. It then returns whichever of that, the stored clock reading and the latest action
 * time ranks highest by CalculateMatchTime.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Setups;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;
using QuadeTra.LiveStats.Synchronization.Time;
using GameAction = QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase.GameAction;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators;

public sealed class GameValue : IGameValue
{
    public string FixtureId => ActionLog.FixtureId;

    public bool IsRebootstrapping => ActionLog.IsRebootstrapping || GameState.IsRebootstrapping || GameSetup.IsRebootstrapping;

    public required ActionLogValue ActionLog { get; init; }

    public required GameStateValue GameState { get; init; }

    public required GameSetupValue GameSetup { get; init; }

    public PeriodTime GetLatestKnownGameTime()
    {
        // Without rules there is no period length to build from, so the result is null.
        if (GameSetup.GameRules == null)
        {
            return null;
        }

        GameRulesInfoDto gameRules = GameSetup.GameRules;
        GameClockModel gameClock = GameState.GameClock;
        PeriodInfoModel periodInfo = GameState.CurrentPeriodInfo;
        var latestPeriodTime = new PeriodTime(1, false, gameRules.PeriodLength);
        // With no period recorded yet, the start of period 1, with a full regular period left, is
        // returned.
        if (periodInfo == null)
        {
            return latestPeriodTime;
        }

        // A pending period has not started, so its full length is returned, using the overtime
        // length for overtime periods.
        if (periodInfo.Status == PeriodStatus.Pending)
        {
            return new PeriodTime(periodInfo.Period.Number, periodInfo.Period.IsOvertime, periodInfo.Period.IsOvertime ? gameRules.OverTimePeriodLength : gameRules.PeriodLength);
        }

        // Example: 5:00 remaining stamped 30 seconds ago gives 4:30, while 0:10 stamped 25 seconds
        // ago would give -0:15 and is clamped to zero. When the clock is stopped, latestPeriodTime
        // stays at the period-1 default.
        if (gameClock.IsRunning)
        {
            TimeSpan elapsed = SynchronizedDateTime.GetUtcNow() - gameClock.TimeStampUtc;
            TimeSpan remaining = gameClock.RemainingTime - elapsed;
            latestPeriodTime = new PeriodTime(periodInfo.Period.Number, periodInfo.Period.IsOvertime, remaining < TimeSpan.Zero ? TimeSpan.Zero : remaining);
        }

        PeriodTime ticked = latestPeriodTime;
        var timeFromPeriodState = new PeriodTime(periodInfo.Period.Number, periodInfo.Period.IsOvertime, gameClock.RemainingTime);
        if (timeFromPeriodState.CalculateMatchTime(gameRules) > latestPeriodTime.CalculateMatchTime(gameRules))
        {
            ticked = timeFromPeriodState;
        }

        // The action with the highest period time is taken; with an empty log, maxTime falls back
        // to latestPeriodTime.
        PeriodTime? lastActionTime = ActionLog.GetGameActions<GameAction>()
            .OrderBy(x => x.InGameTime.PeriodTime)
            .LastOrDefault()?.InGameTime.PeriodTime;
        var maxTime = lastActionTime ?? latestPeriodTime;

        return maxTime.CalculateMatchTime(gameRules) > ticked.CalculateMatchTime(gameRules) ? maxTime : ticked;
    }
}
