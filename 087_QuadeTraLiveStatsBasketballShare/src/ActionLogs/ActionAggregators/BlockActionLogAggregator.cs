/*
 * Keeps block entries in a fixture's action log in step with block events on field goals. A
 * registered block is attached to its field goal, added after it in the log, and announced
 * together with the updated shot, while an edit re-resolves the blocker and stamps both models as
 * edited. The blocker belongs to the team opposing the shot, so player lookups use the opponent of
 * the field goal's team. RegisterEvents hooks both handlers to the shared dispatcher and must run
 * before any events flow.
 */
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators;

internal sealed class BlockActionLogAggregator
{
    private readonly ActionLogAggregator _aggregator;

    public BlockActionLogAggregator(ActionLogAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    public void RegisterEvents()
    {
        var eventDispatcher = _aggregator.EventDispatcher;
        eventDispatcher.Register<BlockRegisteredEventDto>(this, HandleEvent);
        eventDispatcher.Register<BlockEditedEventDto>(this, HandleEvent);
    }

    private void HandleEvent(BlockRegisteredEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var action = actionLogValue.GetGameAction<FieldGoalModel>(@event.FieldGoalId);
        // The blocker is searched on the opponent of the shooting team, not on action.TeamId
        // itself.
        var player = actionLogValue.GetPlayer(action.TeamId.Opponent(), @event.PlayerId);
        var model = new BlockModel(@event.GameActionId, action, player)
        {
            Metadata = Metadata.FromRegisteredEvent(@event)
        };

        action.Block = model;
        // Resets NoBlock so a field goal that carries a block is not also marked as unblocked.
        action.NoBlock = false;
        action.Metadata.UpdatedUtc = @event.UtcEventTime;
        actionLogValue.AddAfter(action.Id, model);

        // The shot is raised as updated first and the block is then raised as added after the
        // shot's id.
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);
        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, model, @event.UtcEventTime, action.Id, false);
    }

    private void HandleEvent(BlockEditedEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var model = actionLogValue.GetGameAction<BlockModel>(@event.GameActionId);
        var parent = actionLogValue.GetGameAction<FieldGoalModel>(model.ParentId);

        // The team is set to the parent's opponent; the player lookup below depends on this team.
        model.CopyCommonAttributes(parent, isTeamOpposite: true);

        model.Player = actionLogValue.GetPlayer(model.TeamId, @event.PlayerId);

        model.Metadata.UpdatedUtc = @event.UtcEventTime;
        model.Metadata.EditedUtc = @event.UtcEventTime;

        // The parent field goal is stamped as edited too, although only the block model is raised
        // as updated.
        parent.Metadata.UpdatedUtc = @event.UtcEventTime;
        parent.Metadata.EditedUtc = @event.UtcEventTime;

        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, model, @event.UtcEventTime);
    }
}
