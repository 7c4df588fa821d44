/*
 * Keeps a fixture's action log in step with assist events. Each handler fetches or creates the
 * fixture's log through the shared ActionLogAggregator, changes the scoring action or its assist
 * model, and then raises update notifications through that same aggregator. RegisterEvents must
 * run before any events flow, because the handlers are reached only through the dispatcher. A
 * registered assist is attached to its scoring action and added after it in the log, an edit
 * re-resolves the assisting player against the parent's team, and a no-assist event marks the
 * scoring action itself.
 */
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators;

internal sealed class AssistActionLogAggregator
{
    private readonly ActionLogAggregator _aggregator;

    public AssistActionLogAggregator(ActionLogAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    public void RegisterEvents()
    {
        var eventDispatcher = _aggregator.EventDispatcher;
        eventDispatcher.Register<AssistRegisteredEventDto>(this, HandleEvent);
        eventDispatcher.Register<AssistEditedEventDto>(this, HandleEvent);
        eventDispatcher.Register<NoAssistAssignedEventDto>(this, HandleEvent);
    }

    private void HandleEvent(AssistRegisteredEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var action = actionLogValue.GetGameAction<ScoringActionModel>(@event.ShotId);
        // The assisting player is looked up in the scoring action's own team, not in a team taken
        // from the event.
        var player = actionLogValue.GetPlayer(action.TeamId, @event.PlayerId);
        var model = new AssistModel(@event.GameActionId, action, player)
        {
            Metadata = Metadata.FromRegisteredEvent(@event)
        };

        action.Assist = model;
        // Clears any NoAssist mark an earlier NoAssistAssignedEventDto may have set, so the action
        // cannot carry both an assist and a no-assist flag.
        action.NoAssist = false;
        action.Metadata.UpdatedUtc = @event.UtcEventTime;
        actionLogValue.AddAfter(action.Id, model);

        // The parent is raised as updated before the assist is raised as added after it, so
        // consumers already hold the parent when the child arrives.
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);
        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, model, @event.UtcEventTime, action.Id, false);
    }

    private void HandleEvent(AssistEditedEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var model = actionLogValue.GetGameAction<AssistModel>(@event.GameActionId);
        var parent = actionLogValue.GetGameAction(model.ParentId);

        // The team comes from the parent rather than the event, so the player lookup on the next
        // line resolves within the scoring team.
        model.TeamId = parent.TeamId;
        model.Player = actionLogValue.GetPlayer(model.TeamId, @event.PlayerId);

        model.Metadata.UpdatedUtc = @event.UtcEventTime;
        model.Metadata.EditedUtc = @event.UtcEventTime;
        
        // update the parent scoring action
        parent.Metadata.UpdatedUtc = @event.UtcEventTime;
        parent.Metadata.EditedUtc = @event.UtcEventTime;

        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, model, @event.UtcEventTime);
    }

    private void HandleEvent(NoAssistAssignedEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // Looked up as nullable; when this yields null the event is dropped and nothing is raised.
        var action = actionLogValue.GetGameAction<ScoringActionModel?>(@event.GameActionId);
        
        if (action == null) return;
        action.NoAssist = true;
        action.Metadata.UpdatedUtc = @event.UtcEventTime;
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);
    }
}
