/*
 * Keeps each fixture's action-log game clock in step with clock events. Once RegisterEvents has
 * subscribed the three handlers on the shared dispatcher, every clock start, stop or adjustment
 * copies the running flag, remaining time and timestamp onto the fixture's GameClock.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;

#nullable enable

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators;

internal sealed class ClockActionLogAggregator
{
    private readonly ActionLogAggregator _aggregator;

    public ClockActionLogAggregator(ActionLogAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    /// <summary>
    /// Must run before any clock event is dispatched; the type argument decides which HandleEvent
    /// overload receives each event.
    /// </summary>
    public void RegisterEvents()
    {
        var eventDispatcher = _aggregator.EventDispatcher;

        eventDispatcher.Register<ClockStartedEventDto>(this, HandleEvent);
        eventDispatcher.Register<ClockStoppedEventDto>(this, HandleEvent);
        eventDispatcher.Register<ClockAdjustedEventDto>(this, HandleEvent);
    }

    private void HandleEvent(ClockStartedEventDto @event)
    {
        UpdateClock(@event.FixtureId, @event.ClockState);
    }

    private void HandleEvent(ClockStoppedEventDto @event)
    {
        UpdateClock(@event.FixtureId, @event.ClockState);
    }

    /// <summary>
    /// An adjustment carries more than one clock state; only the state after the adjustment is
    /// copied.
    /// </summary>
    private void HandleEvent(ClockAdjustedEventDto @event)
    {
        UpdateClock(@event.FixtureId, @event.ClockStateAfterAdjustment);
    }

    private void UpdateClock(string fixtureId, ClockStateDto clock)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(fixtureId);

        // GameClock is read with the null-forgiving operator, so it must already exist; the
        // pregame handler in MatchActionLogAggregator creates one.
        actionLogValue.GameTime.GameClock!.IsRunning = clock.IsRunning;
        actionLogValue.GameTime.GameClock.RemainingTime = clock.RemainingTime;
        actionLogValue.GameTime.GameClock.TimeStampUtc = clock.TimeStampUtc;
    }
}
