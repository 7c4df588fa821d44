using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Synchronization.Time;

namespace QuadeTra.LiveStats.Basketball.Domain;

/// <summary>
/// The game clock commands the handlers and the period and match steps call, and what applying
/// their events does: written from those callers and the clock events.
/// </summary>
public sealed partial class Fixture
{
    private void RegisterClockHandlers()
    {
        EventDispatcher.Register<ClockStartedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<ClockStoppedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<ClockAdjustedEventDto>(this, ApplyEvent);
    }

    /// <summary>
    /// The clock runs in pregame and in game, once a period exists, until that period has ended;
    /// outside that, clock commands are ignored without an error.
    /// </summary>
    private bool CanUpdateGameClock() =>
        GameRuleset.Game.Configuration.IsClockEnabled
        && GameClock != null
        && CurrentPeriod != null
        && MatchState.In(MatchState.PreGame, MatchState.InGame)
        && CurrentPeriodState is not (PeriodState.Ended or PeriodState.Confirmed);

    /// <summary>
    /// A start of a running clock is ignored. Starting the clock starts a pending period first, so
    /// the period start comes before the clock start in the event stream.
    /// </summary>
    internal void StartClock(DateTime timeStampUtc, TimeSpan remainingTime, bool isFromClockDevice)
    {
        if (!CanUpdateGameClock() || GameClock.IsRunning)
        {
            return;
        }

        CurrentPeriod.ValidateGameClockTime(remainingTime);
        StartPeriod(timeStampUtc, remainingTime);

        PublishEvent(new ClockStartedEventDto
        {
            FixtureId = Id,
            ClockState = new ClockStateDto(timeStampUtc, remainingTime, true),
            IsFromClockDevice = isFromClockDevice
        });
    }

    /// <summary>
    /// A stop of a clock that already stands at that time is ignored; a stopped clock given another
    /// time is set to it.
    /// </summary>
    internal void StopClock(DateTime timeStampUtc, TimeSpan remainingTime, bool isFromClockDevice)
    {
        if (!CanUpdateGameClock() || !GameClock.IsRunning && GameClock.RemainingTime == remainingTime)
        {
            return;
        }

        CurrentPeriod.ValidateGameClockTime(remainingTime);

        PublishEvent(new ClockStoppedEventDto
        {
            FixtureId = Id,
            ClockState = new ClockStateDto(timeStampUtc, remainingTime, false),
            IsFromClockDevice = isFromClockDevice
        });
    }

    /// <summary>
    /// The clock keeps running or stays stopped; the adjustment is positive when time is added
    /// (5:00 before and 5:10 after gives +10s).
    /// </summary>
    internal void AdjustClock(DateTime timeStampUtc, TimeSpan remainingTimeBefore, TimeSpan remainingTimeAfter, bool isFromClockDevice)
    {
        if (!CanUpdateGameClock())
        {
            return;
        }

        CurrentPeriod.ValidateGameClockTime(remainingTimeBefore);
        CurrentPeriod.ValidateGameClockTime(remainingTimeAfter);

        PublishEvent(new ClockAdjustedEventDto
        {
            FixtureId = Id,
            ClockStateAfterAdjustment = new ClockStateDto(timeStampUtc, remainingTimeAfter, GameClock.IsRunning),
            Adjustment = remainingTimeAfter - remainingTimeBefore,
            IsFromClockDevice = isFromClockDevice
        });
    }

    internal void ChangeClockMode(bool isAutomatic)
    {
        PublishEvent(new ClockModeChangedEventDto
        {
            FixtureId = Id,
            IsAutomatic = isAutomatic,
            ActionTime = CurrentPeriod != null && GameClock != null
                ? new GameActionTimeInfoDto(CurrentPeriod.ToDto(), GameClock.RemainingTime, SynchronizedDateTime.GetUtcNow())
                : null
        });
    }

    /// <summary>
    /// A pending arrow swap is spent by the clock start that made it.
    /// </summary>
    private void ApplyEvent(ClockStartedEventDto @event)
    {
        GameClock = EventModelTranslator.Translate(@event.ClockState);
        _swapPossessionArrow = false;
    }

    private void ApplyEvent(ClockStoppedEventDto @event) => GameClock = EventModelTranslator.Translate(@event.ClockState);

    private void ApplyEvent(ClockAdjustedEventDto @event) => GameClock = EventModelTranslator.Translate(@event.ClockStateAfterAdjustment);

    /// <summary>
    /// At the start of every period but the first, the arrow turns to the other team, unless
    /// fouls are already recorded in the period.
    /// </summary>
    private void HandlePossessionArrowOnPeriodStart(DateTime timeStampUtc, TimeSpan remainingTime)
    {
        var fouls = _gameActions.Where(ga => ga.Period == CurrentPeriod && ga.Type == ActionType.Foul);
        if (!CurrentPeriod.IsFirstGamePeriod && !fouls.Any())
        {
            ChangePossessionArrow(GetTeam(_possessionArrow).Opponent.Id, new ClockTime(remainingTime, timeStampUtc));
        }
    }
}
