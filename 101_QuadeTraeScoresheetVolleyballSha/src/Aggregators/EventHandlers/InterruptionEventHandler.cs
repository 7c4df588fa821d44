/*
 * Stores the interruption type for a fixture and announces it. The constructor installs this
 * instance as the aggregator's InterruptionEvents, and RegisterEvents subscribes HandleEvent to
 * InterruptedGameEvent on the aggregator's dispatcher. Each event overwrites the fixture Setup's
 * InterruptionType, then raises GameInterrupted with the fixture's rebootstrapping flag.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Common.Interruption;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers;

public class InterruptionEventHandler : IEventHandler, IInterruptionEvents
{
    public event EventHandler<InterruptedGameEventArgs> GameInterrupted;

    private readonly SharedActionAggregator _aggregator;

    public InterruptionEventHandler(SharedActionAggregator aggregator)
    {
        _aggregator = aggregator;
        _aggregator.InterruptionEvents = this;
    }

    public void RegisterEvents()
    {
        _aggregator.EventDispatcher.Register<InterruptedGameEvent>(this, HandleEvent);
    }

    public void RaiseGameInterrupted(VolleyballEvent @event, bool isRebootstrapping)
    {
        var args = new InterruptedGameEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping));
        GameInterrupted?.Invoke(this, args);
    }

    private void HandleEvent(InterruptedGameEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // Only the latest interruption type is kept; an earlier one is overwritten.
        value.Setup.InterruptionType = @event.InterruptionType;
        RaiseGameInterrupted(@event, value.IsRebootstrapping);
    }
}
