/*
 * Keeps a per-fixture read model of match phase, game rules and game clock, built from domain
 * events, and keeps the fixture's clock mode in line with whether a scoreboard device is
 * connected. Event handlers and scoreboard subscriptions are registered only when automatic clock
 * is enabled. Each handler writes its fixture's ClockAggregatedValue while holding a lock on that
 * value. Scoreboard connection changes, game rule updates and the end of a rebootstrap all lead to
 * SendChangeClockCommandIfNeeded. That method sends a ChangeClockModeCommand for the active
 * fixture when the fixture's automated-clock flag differs from the connection flag, and match
 * start and completion also count metrics for automated-clock games.
 */
using System;
using System.Linq;
using System.Threading;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Aggregation.V2;
using IEventStreamSubscriber = QuadeTra.LiveStats.Aggregation.V2.IEventStreamSubscriber;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Clock;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Synchronization.Time;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface;

/// <summary>
/// Per-fixture state read by the clock logic; ClockAggregator handlers write its properties while
/// holding a lock on the instance.
/// </summary>
public sealed class ClockAggregatedValue : AggregatedValueBase
{
    internal MatchStateDto MatchState { get; set; }
    internal int NumberOfRegulationPeriods { get; set; }
    internal bool JumpBallStartsOvertimePeriod { get; set; }
    /// <summary>
    /// Starts as an empty ClockState so reads never see a null state; the clock handlers overwrite
    /// its fields in place rather than replacing the object.
    /// </summary>
    internal ClockState ClockState { get; set; } = new();
    /// <summary>
    /// Becomes true once a GameRulesUpdated event arrives; until then
    /// SendChangeClockCommandIfNeeded sends nothing for the fixture.
    /// </summary>
    internal bool GameRulesSet { get; set; }
    internal bool IsAutomatedClock { get; set; }

    /// <summary>
    /// While the clock runs, the stored remaining time is reduced by the time elapsed since its UTC
    /// stamp and clamped at zero: 5:00 stamped 30 seconds ago gives 4:30, and stamped 6 minutes ago
    /// gives zero. A null remaining time stays null through the lifted subtraction and comparison.
    /// </summary>
    internal TimeSpan? GetCalculatedRemainingTime()
    {
        if (!ClockState.IsClockRunning) return ClockState.RemainingTime;

        var timeSinceClockChanged = SynchronizedDateTime.GetUtcNow() - ClockState.UtcTime;
        var progressedRemainingTime = ClockState.RemainingTime - timeSinceClockChanged;
        return (progressedRemainingTime < TimeSpan.Zero) ? TimeSpan.Zero : progressedRemainingTime;
    }
    
    /// <summary>
    /// Compares a reported remaining time at a given timestamp with the stored clock: a stopped
    /// clock must match exactly, while a running clock is compared by its projected end moment
    /// within allowedDiff.
    /// </summary>
    internal bool IsClockSameToCurrentState(TimeSpan remaining, DateTime timestamp, TimeSpan allowedDiff)
    {
        // Calculate if clock is stopped
        if (!ClockState.IsClockRunning)
            return ClockState.RemainingTime == remaining;

        // Calculate if we are at zero
        if (ClockState.RemainingTime == TimeSpan.Zero && remaining == TimeSpan.Zero)
            return true;

        // If clock overwrote with null, clock is same
        if (ClockState.RemainingTime == null)
            return true;

        // Both sides become the moment the clock would reach zero: stored 12:00:00 with 10:00 left
        // ends at 12:10:00, and a report at 12:00:05 with 9:55 left also ends at 12:10:00, so the
        // difference is zero.
        var calculatedDiff = (ClockState.UtcTime + ClockState.RemainingTime.Value) - timestamp - remaining;
        return calculatedDiff.Duration() < allowedDiff;
    }
}

public sealed partial class ClockAggregator : ReadModelAggregator<ClockAggregatedValue>
{
    private const int AllowedClockDiffMilliseconds = 1500;
    private const int AllowedClockDiffLessThanMinuteLeftMilliseconds = 150;
    private const int AllowedClockDiffPregameSeconds = 5;
    private const int MaxPreGameTimeMinutes = 60;
    private readonly IScoreboardInterfaceReader<BasketballScoreboardModel> _scoreboardInterfaceReader;
    private readonly ICommandSender _commandSender;
    private readonly IActiveFixtureProvider _activeFixtureProvider;
    private readonly IGameStateAggregator _gameStateAggregator;
    private readonly bool _automaticClockEnabled;
    private readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create(typeof(ClockAggregator), "-");
    /// <summary>
    /// Last connection status from the scoreboard reader, which is compared with IsAutomatedClock
    /// to decide on a mode change; statuses other than Connected and Disconnected leave it
    /// unchanged.
    /// </summary>
    private bool _scoreboardConnected;

    public ClockAggregator(
        IEventStreamSubscriber eventStreamSubscriber,
        IScoreboardInterfaceReader<BasketballScoreboardModel> scoreboardInterfaceReader,
        ICommandSender commandSender,
        IActiveFixtureProvider activeFixtureProvider,
        IGameStateAggregator gameStateAggregator,
        bool automaticClockEnabled) : base(eventStreamSubscriber)
    {
        _scoreboardInterfaceReader = scoreboardInterfaceReader;
        _commandSender = commandSender;
        _activeFixtureProvider = activeFixtureProvider;
        _gameStateAggregator = gameStateAggregator;
        _automaticClockEnabled = automaticClockEnabled;

        // If the clock is automated, we register events for listening for session state changes
        if (!automaticClockEnabled)
            return;

        // Game rules store the period count and overtime rule and unlock the clock mode check.
        Dispatcher.Register<GameRulesUpdatedEventDto>(this, OnGameRulesUpdated);

        Dispatcher.Register<PregameStartedEventDto>(this, OnPregameStarted);
        Dispatcher.Register<MatchStartedEventDto>(this, OnMatchStarted);
        Dispatcher.Register<MatchCancelledEventDto>(this, OnMatchCancelled);
        Dispatcher.Register<MatchFinishedEventDto>(this, OnMatchFinished);
        Dispatcher.Register<MatchEarlyFinishedEventDto>(this, OnMatchEarlyFinished);
        Dispatcher.Register<MatchCompletedEventDto>(this, OnMatchCompleted);
        
        Dispatcher.Register<PeriodSetupEventDto>(this, OnPeriodSetup);
        Dispatcher.Register<PeriodSetupDeletedEventDto>(this, OnPeriodSetupDeleted);
        Dispatcher.Register<ClockStartedEventDto>(this, OnClockStarted);
        Dispatcher.Register<ClockStoppedEventDto>(this, OnClockStopped);
        Dispatcher.Register<ClockAdjustedEventDto>(this, OnClockAdjusted);
        Dispatcher.Register<ClockModeChangedEventDto>(this, OnClockModeChanged);

        // Subscribe for receiving updates from scoreboard interface
        _scoreboardInterfaceReader.ScoreboardUpdated += HandleScoreboardUpdated;
        // Every connection change reruns the clock mode check straight away.
        _scoreboardInterfaceReader.ConnectionStatusChanged += ScoreboardInterfaceReaderOnConnectionStatusChanged;
    }

    private void OnClockModeChanged(ClockModeChangedEventDto @event)
    {
        // Records the fixture's current clock mode, which SendChangeClockCommandIfNeeded compares
        // with the scoreboard connection.
        OnDomainEvent(@event, value => { value.IsAutomatedClock = @event.IsAutomatic; });
    }

    /// <summary>
    /// Adjusted, stopped and started events all copy the post-event clock snapshot, including
    /// whether it came from the clock device, over every stored clock field.
    /// </summary>
    private void OnClockAdjusted(ClockAdjustedEventDto @event)
    {
        OnDomainEvent(@event, value =>
        {
            value.ClockState.UtcTime = @event.ClockStateAfterAdjustment.TimeStampUtc;
            value.ClockState.FromDevice = @event.IsFromClockDevice;
            value.ClockState.RemainingTime = @event.ClockStateAfterAdjustment.RemainingTime;
            value.ClockState.IsClockRunning = @event.ClockStateAfterAdjustment.IsRunning;
        });
    }

    private void OnClockStopped(ClockStoppedEventDto @event)
    {
        OnDomainEvent(@event, value =>
        {
            value.ClockState.UtcTime = @event.ClockState.TimeStampUtc;
            value.ClockState.FromDevice = @event.IsFromClockDevice;
            value.ClockState.RemainingTime = @event.ClockState.RemainingTime;
            value.ClockState.IsClockRunning = @event.ClockState.IsRunning;
        });
    }

    private void OnClockStarted(ClockStartedEventDto @event)
    {
        OnDomainEvent(@event, value =>
        {
            value.ClockState.UtcTime = @event.ClockState.TimeStampUtc;
            value.ClockState.FromDevice = @event.IsFromClockDevice;
            value.ClockState.RemainingTime = @event.ClockState.RemainingTime;
            value.ClockState.IsClockRunning = @event.ClockState.IsRunning;
        });
    }
    
    private void OnPeriodSetup(PeriodSetupEventDto @event)
    {
        // Only the remaining time is set to the new period length; the running flag and UTC stamp
        // keep their previous values.
        OnDomainEvent(@event, value => { value.ClockState.RemainingTime = @event.Period.Length; });
    }
    
    private void OnPeriodSetupDeleted(PeriodSetupDeletedEventDto @event)
    {
        // Removing the period setup leaves zero time on the clock.
        OnDomainEvent(@event, value => { value.ClockState.RemainingTime = TimeSpan.Zero; });
    }

    private void OnMatchCompleted(MatchCompletedEventDto @event)
    {
        // Only the state write is locked; the rebootstrap check and the metric run outside the
        // lock.
        var value = GetOrCreateAggregatedValue(@event.FixtureId);
        lock (value)
            value.MatchState = MatchStateDto.Completed;

        // While the value is rebootstrapping the counter is not incremented, so only events
        // handled outside rebootstrap are counted.
        if (value.IsRebootstrapping)
            return;

        if (value.IsAutomatedClock)
        {
            // Send metric for remote game
            string metricName = _activeFixtureProvider.IsRemote
                ? "RemoteGameCompletedWithAutomatedClock"
                : "ManualGameCompletedWithAutomatedClock";

            // The counter name depends on the provider's IsRemote flag for the active fixture, not
            // on anything in the event.
            Instrument.IncrementCounter(metricName);
        }
    }

    private void OnMatchFinished(MatchFinishedEventDto @event)
    {
        // A normal finish and an early finish both map to Finished.
        OnDomainEvent(@event, value => { value.MatchState = MatchStateDto.Finished; });
    }

    private void OnMatchEarlyFinished(MatchEarlyFinishedEventDto @event)
    {
        OnDomainEvent(@event, value => { value.MatchState = MatchStateDto.Finished; });
    }

    private void OnMatchCancelled(MatchCancelledEventDto @event)
    {
        OnDomainEvent(@event, value => { value.MatchState = MatchStateDto.Cancelled; });
    }

    private void OnMatchStarted(MatchStartedEventDto @event)
    {
        // Mirrors OnMatchCompleted: it sets InGame under the lock and, outside rebootstrap, counts
        // the start when the clock is automated.
        var value = GetOrCreateAggregatedValue(@event.FixtureId);
        lock (value)
            value.MatchState = MatchStateDto.InGame;

        if (value.IsRebootstrapping)
            return;

        if (value.IsAutomatedClock)
        {
            // Send metric for remote game
            string metricName = _activeFixtureProvider.IsRemote
                ? "RemoteGameStartedWithAutomatedClock"
                : "ManualGameStartedWithAutomatedClock";

            Instrument.IncrementCounter(metricName);
        }
    }

    private void OnPregameStarted(PregameStartedEventDto @event)
    {
        OnDomainEvent(@event, value => { value.MatchState = MatchStateDto.PreGame; });
    }

    private void OnGameRulesUpdated(GameRulesUpdatedEventDto @event)
    {
        var value = GetOrCreateAggregatedValue(@event.FixtureId);

        lock (value)
        {
            value.NumberOfRegulationPeriods = @event.GameRules.NumberOfPeriods;
            value.JumpBallStartsOvertimePeriod = @event.GameRules.JumpBallStartsOvertimePeriods;
            value.GameRulesSet = true;
        }

        // Validate the clock mode only after rebootstrap finished to avoid race-condition with wrong data for initial rebootstrap that overriden by rebootstrap events
        if (!value.IsRebootstrapping)
            SendChangeClockCommandIfNeeded();
    }

    /// <summary>
    /// Shared path for most handlers: it gets or creates the fixture's value and runs the change
    /// while holding a lock on it, so the change cannot interleave with other handlers that lock
    /// the same value.
    /// </summary>
    private void OnDomainEvent(Event @event, Action<ClockAggregatedValue> eventHandler)
    {
        var value = GetOrCreateAggregatedValue(@event.FixtureId);
        lock (value)
            eventHandler(value);
    }

    /// <summary>
    /// Non-blocking readiness check: it returns false at once if another thread holds the value's
    /// lock, instead of waiting for it.
    /// </summary>
    private static bool CheckCanHandleScoreboardUpdate(ClockAggregatedValue value)
    {
        // Locking may blocking on some events for long time and we lose scoreboard updates, prevent blocking check for message readness between updates
        if (!Monitor.TryEnter(value))
            return false;
        // The lock is released straight away, and IsMessageReady is then read without it.
        Monitor.Exit(value);
        return value.IsMessageReady;
    }

    private void ScoreboardInterfaceReaderOnConnectionStatusChanged(object sender, ConnectionEventArgs e)
    {
        switch (e.ConnectionStatus)
        {
            case ConnectionStatus.Disconnected:
                _scoreboardConnected = false;
                break;
            case ConnectionStatus.Connected:
                _scoreboardConnected = true;
                break;
        }

        // Runs on every status change, including statuses that left the flag as it was.
        SendChangeClockCommandIfNeeded();
    }

    private void SendChangeClockCommandIfNeeded()
    {
        // Only the provider's active fixture is checked, and nothing is sent when there is none.
        var activeFixtureId = _activeFixtureProvider.FixtureId;
        if (string.IsNullOrEmpty(activeFixtureId))
            return;

        // SingleOrDefault throws if more than one aggregated value carries this fixture id.
        var aggregatedValue = GetAggregatedValues().SingleOrDefault(val => val.FixtureId == activeFixtureId);
        if (aggregatedValue is null || aggregatedValue.IsRebootstrapping )
            return;

        // Without game rules the check stops here; OnGameRulesUpdated calls it again once the
        // rules arrive.
        if (!aggregatedValue.GameRulesSet)
            return;
        
        // Sending this command if auto-clock and scoreboard connection values is not match
        if (aggregatedValue.IsAutomatedClock != _scoreboardConnected)
        {
            // The connection flag is sent as the new mode, so a connected scoreboard switches a
            // manual clock to automated and a disconnect switches it back; the caller waits on
            // SendAndWait.
            _commandSender.SendAndWait(new ChangeClockModeCommand(Guid.NewGuid(), Guid.NewGuid(), activeFixtureId, _scoreboardConnected));
        }
    }

    /// <summary>
    /// Checks made during rebootstrap return early, so the check is repeated once the fixture's
    /// rebootstrap ends.
    /// </summary>
    protected override void AfterRebootstrap(string fixtureId, ClockAggregatedValue aggregatedValue)
    {
        SendChangeClockCommandIfNeeded();
    }
}
