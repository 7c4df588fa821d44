/*
 * Applies post-game events to a fixture's GameSetupValue: comments and signatures replace the
 * stored arrays wholesale, and a fixture-cleared event resets the whole value.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Setups.SetupAggregators;

internal sealed class PostGameAggregator
{
    private readonly GameSetupAggregator _aggregator;

    public PostGameAggregator(GameSetupAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    public void RegisterEvents()
    {
        var eventDispatcher = _aggregator.EventDispatcher;

        // Each Register call picks the HandleEvent overload whose parameter matches the given
        // event type.
        eventDispatcher.Register<CommentsUpdatedEventDto>(this, HandleEvent);
        eventDispatcher.Register<PostGameSignaturesSetEventDto>(this, HandleEvent);
        eventDispatcher.Register<FixtureClearedEventDto>(this, HandleEvent);
    }

    private void HandleEvent(CommentsUpdatedEventDto @event)
    {
        // The event's array is assigned as it is, so a comments update with fewer entries drops
        // the earlier ones.
        _aggregator.GetAggregatedValue(@event.FixtureId).GameComments = @event.Comments;
    }

    private void HandleEvent(PostGameSignaturesSetEventDto @event)
    {
        _aggregator.GetAggregatedValue(@event.FixtureId).PostGameSignatures = @event.Signatures;
    }

    private void HandleEvent(FixtureClearedEventDto @event)
    {
        _aggregator.GetAggregatedValue(@event.FixtureId).Clear();
    }
}
