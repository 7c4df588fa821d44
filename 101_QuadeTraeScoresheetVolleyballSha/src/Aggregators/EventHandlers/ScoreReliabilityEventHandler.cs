/*
 * Stores the fixture's score reliability type in its setup and republishes each change as a .NET
 * event. The constructor installs this instance as the aggregator's ScoreReliabilityEvents, so
 * other code can also raise the notification through the aggregator.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Common.ScoreReliability;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers;

public class
    ScoreReliabilityEventHandler :
        IEventHandler,
        IScoreReliabilityEvents
{
    private readonly SharedActionAggregator _aggregator;

    public event EventHandler<ScoreReliabilityChangedEventArgs>? ScoreReliabilityChanged;

    public ScoreReliabilityEventHandler(SharedActionAggregator aggregator)
    {
        _aggregator = aggregator;
        // Whichever instance is constructed last becomes the one the aggregator exposes.
        _aggregator.ScoreReliabilityEvents = this;
    }

    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;

        dispatcher.Register<ScoreReliabilityChangedEvent>(this, HandleEvent);
    }

    /// <summary>
    /// Builds the arguments only from the base event data and the rebootstrapping flag; if nobody
    /// has subscribed, the null-conditional invoke does nothing.
    /// </summary>
    public void RaiseScoreReliabilityChanged(VolleyballEvent @event, bool isRebootstrapping)
    {
        var args = new ScoreReliabilityChangedEventArgs(
            BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping));

        ScoreReliabilityChanged?.Invoke(this, args);
    }

    private void HandleEvent(ScoreReliabilityChangedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // The setup is written before the raise so that subscribers read the new type.
        value.Setup.ScoreReliabilityType = @event.ScoreReliabilityType;

        RaiseScoreReliabilityChanged(@event, value.IsRebootstrapping);
    }
}
