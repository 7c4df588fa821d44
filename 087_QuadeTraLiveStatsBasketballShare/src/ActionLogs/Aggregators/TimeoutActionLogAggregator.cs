/*
 * Turns timeout events into timeout entries of a fixture's action log. Nothing is handled until
 * RegisterEvents subscribes the three handlers on the shared aggregator's dispatcher. Each handler
 * fetches or creates the per-fixture log by FixtureId and then appends a new entry, inserts one at
 * a given position or overwrites an existing one. Only the inserted and edited paths copy the
 * blood-rule and call-review flags.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.TimeOut;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators;

internal class TimeoutActionLogAggregator
{
    private readonly ActionLogAggregator aggregator;

    public TimeoutActionLogAggregator(ActionLogAggregator aggregator)
    {
        this.aggregator = aggregator;
    }
    
    /// <summary>
    /// Until this runs, timeout events are not delivered to the handlers below.
    /// </summary>
    public void RegisterEvents()
    {
        var dispatcher = aggregator.EventDispatcher;

        dispatcher.Register<TimeoutRegisteredEventDto>(this, HandleEvent);
        dispatcher.Register<TimeoutInsertedEventDto>(this, HandleEvent);
        dispatcher.Register<TimeoutEditedEventDto>(this, HandleEvent);
    }
    
    private void HandleEvent(TimeoutRegisteredEventDto @event)
    {
        var value = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var gameAction = new TimeOutModel(@event.GameActionId, EventTranslator.Translate(@event.GameTime), EventTranslator.ToTimeOutType(@event.TimeoutType), @event.TeamId);

        value.AddGameAction(gameAction);
    }

    private void HandleEvent(TimeoutInsertedEventDto @event)
    {
        var value = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var action = new TimeOutModel(@event.GameActionId, EventTranslator.Translate(@event.GameTime), EventTranslator.ToTimeOutType(@event.TimeoutType), @event.TeamId)
        {
            IsBloodRule = @event.IsBloodRule,
            IsCallReview = @event.IsCallReview
        };
        // The entry is placed relative to another action's id, using the order value carried in
        // the event's Position.
        value.InsertGameAction(action, @event.Position.GameActionId, @event.Position.Order);
    }

    private void HandleEvent(TimeoutEditedEventDto @event)
    {
        var value = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The edit overwrites every field the event carries, so an entry is updated the same way
        // whether it was registered or inserted.
        var gameAction = value.GetGameAction<TimeOutModel>(@event.GameActionId);
        gameAction.InGameTime = EventTranslator.Translate(@event.GameTime);
        gameAction.TeamId = @event.TeamId;
        gameAction.Subtype = EventTranslator.ToTimeOutType(@event.TimeoutType);
        gameAction.IsBloodRule = @event.IsBloodRule;
        gameAction.IsCallReview = @event.IsCallReview;
    }
    
}
