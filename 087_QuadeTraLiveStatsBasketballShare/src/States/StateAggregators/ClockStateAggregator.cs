/*
 * Applies clock start, stop and adjustment events to the fixture's game clock. All three handlers
 * funnel into UpdateClock, which overwrites the running flag, remaining time and timestamp
 * together, so the last event processed defines the clock. An adjustment uses the state after the
 * adjustment.
 */
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.States.StateAggregators;

internal sealed class ClockStateAggregator
{
    private readonly GameStateAggregator _aggregator;

    public ClockStateAggregator(GameStateAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    public void RegisterEvents()
    {
        Dispatcher dispatcher = _aggregator.EventDispatcher;
        dispatcher.Register<ClockStartedEventDto>(this, HandleEvent);
        dispatcher.Register<ClockStoppedEventDto>(this, HandleEvent);
        dispatcher.Register<ClockAdjustedEventDto>(this, HandleEvent);
    }

    private void HandleEvent(ClockStartedEventDto @event)
    {
        UpdateClock(@event.FixtureId, @event.ClockState);
    }

    private void HandleEvent(ClockStoppedEventDto @event)
    {
        UpdateClock(@event.FixtureId, @event.ClockState);
    }

    private void HandleEvent(ClockAdjustedEventDto @event)
    {
        UpdateClock(@event.FixtureId, @event.ClockStateAfterAdjustment);
    }

    /// <summary>
    /// The timestamp must be copied along with the remaining time, since GameValue measures elapsed
    /// time from it while the clock runs.
    /// </summary>
    private void UpdateClock(string fixtureId, Basketball.DataContracts.Events.Clock.ClockStateDto clock)
    {
        _aggregator.GetAggregatedValue(fixtureId).UpdateGameClock(x =>
        {
            x.IsRunning = clock.IsRunning;
            x.RemainingTime = clock.RemainingTime;
            x.TimeStampUtc = clock.TimeStampUtc;
        });
    }
}
