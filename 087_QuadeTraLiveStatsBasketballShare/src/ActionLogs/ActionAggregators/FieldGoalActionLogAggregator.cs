/*
 * Builds and maintains field goal entries in a fixture's action log from shot events. Registered
 * shots are appended with AddGameAction, and inserted shots are placed relative to a given action
 * and order with InsertGameAction; each is then announced as added after the id that call reports.
 * The remaining handlers look up an existing FieldGoalModel by GameActionId, change its player,
 * team, shot type or every editable field, stamp the update time and raise an update. A full edit
 * also realigns any attached assist and block and recomputes the NoAssist and NoBlock flags,
 * raising an update for each child present.
 */
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators;

internal sealed class FieldGoalActionLogAggregator
{
    private readonly ActionLogAggregator _aggregator;

    public FieldGoalActionLogAggregator(ActionLogAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    public void RegisterEvents()
    {
        var eventDispatcher = _aggregator.EventDispatcher;

        eventDispatcher.Register<FieldGoalRegisteredEventDto>(this, HandleEvent);
        eventDispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this, HandleEvent);
        eventDispatcher.Register<FieldGoalTeamUpdatedEventDto>(this, HandleEvent);
        eventDispatcher.Register<FieldGoalShotTypeAssignedEventDto>(this, HandleEvent);
        eventDispatcher.Register<FieldGoalInsertedEventDto>(this, HandleEvent);
        eventDispatcher.Register<FieldGoalEditedEventDto>(this, HandleEvent);
    }

    private void HandleEvent(FieldGoalRegisteredEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // Player, shot type and fast-break flag are left unset here; the allocation and shot-type
        // handlers below fill them in later.
        var action = new FieldGoalModel
        {
            Id = @event.GameActionId,
            InGameTime = @event.GameTime.ToAggregatorInGameTime(),
            FieldLocation = @event.Location.ToAggregatorActionPosition(),
            TeamId = @event.TeamId,
            Succeeded = @event.Succeeded,
            SecondChancePoints = @event.SecondChancePoints,
            PointsFromTurnover = @event.PointsFromTurnover,
            Metadata = Metadata.FromRegisteredEvent(@event)
        };

        // The id reported in relativeActionId is passed on so consumers can place the new entry;
        // the final false contrasts with true in the inserted-event handler.
        actionLogValue.AddGameAction(action, out var relativeActionId);
        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime, relativeActionId, false);
    }

    private void HandleEvent(FieldGoalAllocatedToPlayerEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var action = actionLogValue.GetGameAction<FieldGoalModel>(@event.GameActionId);

        // The player is resolved within the action's current team. A later team update does not
        // touch Player.
        action.Player = actionLogValue.GetPlayer(action.TeamId, @event.PlayerId);
        action.Metadata.UpdatedUtc = @event.UtcEventTime;

        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime);
    }

    private void HandleEvent(FieldGoalTeamUpdatedEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var action = actionLogValue.GetGameAction<FieldGoalModel>(@event.GameActionId);

        // Computed before TeamId is overwritten. Sending the same team again yields false instead
        // of keeping an earlier true.
        action.IsTeamChanged = action.TeamId != @event.TeamId;
        action.TeamId = @event.TeamId;
        action.Metadata.UpdatedUtc = @event.UtcEventTime;

        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime);
    }

    private void HandleEvent(FieldGoalShotTypeAssignedEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var action = actionLogValue.GetGameAction<FieldGoalModel>(@event.GameActionId);

        action.IsFastBreak = @event.IsFastBreak;
        action.Subtype = @event.ShotType.ToAggregatorFieldGoalSubtype();
        action.Metadata.UpdatedUtc = @event.UtcEventTime;

        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime);
    }

    private void HandleEvent(FieldGoalInsertedEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // Unlike registration, an inserted shot arrives complete, with player, fast-break flag and
        // shot type set at once, and its metadata comes from FromInsertedEvent.
        var action = new FieldGoalModel
        {
            Id = @event.GameActionId,
            InGameTime = @event.GameTime.ToAggregatorInGameTime(),
            FieldLocation = @event.Location.ToAggregatorActionPosition(),
            TeamId = @event.TeamId,
            Succeeded = @event.Succeeded,
            SecondChancePoints = @event.SecondChancePoints,
            PointsFromTurnover = @event.PointsFromTurnover,
            Player = actionLogValue.GetPlayer(@event.TeamId, @event.PlayerId),
            IsFastBreak = @event.IsFastBreak,
            Subtype = @event.ShotType.ToAggregatorFieldGoalSubtype(),
            Metadata = Metadata.FromInsertedEvent(@event)
        };

        // Position names an existing action and an order used to place the new entry. The id
        // reported back is what the addition is announced relative to.
        actionLogValue.InsertGameAction(action, @event.Position.GameActionId, @event.Position.Order, out var relativeId);
        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime, relativeId, true);
    }

    private void HandleEvent(FieldGoalEditedEventDto @event)
    {
        var aggregator = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var newLocation = @event.Location.ToAggregatorActionPosition();
        var action = aggregator.GetGameAction<FieldGoalModel>(@event.GameActionId);
        // A null in the event keeps the stored count rather than overwriting it.
        action.SecondChancePoints = @event.SecondChancePoints ?? action.SecondChancePoints;
        action.PointsFromTurnover = @event.PointsFromTurnover ?? action.PointsFromTurnover;
        
        // All three change flags compare stored values with the event, so they must stay above the
        // assignments below. For example, a made two edited to a made three keeps Succeeded true,
        // but 2 differs from 3, so IsScoreChanged is true.
        action.IsLocationChanged = action.FieldLocation.IsDifferentFrom(newLocation);
        action.IsTeamChanged = action.TeamId != @event.TeamId;
        action.IsScoreChanged = action.Succeeded != @event.Succeeded || action.FieldLocation.ScoringPoints != @event.Location.Points;
        
        action.FieldLocation = @event.Location.ToAggregatorActionPosition();
        action.Subtype = @event.ShotType.ToAggregatorFieldGoalSubtype();
        action.InGameTime = @event.GameTime.ToAggregatorInGameTime();
        action.TeamId = @event.TeamId;
        // The player is resolved within the new team from the event, so a team change and a player
        // change land together.
        action.Player = aggregator.GetPlayer(@event.TeamId, @event.PlayerId);
        action.Succeeded = @event.Succeeded;

        action.IsFastBreak = @event.IsFastBreak;
        action.Metadata.UpdatedUtc = @event.UtcEventTime;
        action.Metadata.EditedUtc = @event.UtcEventTime;
        
        // taking cares of assist
        action.Assist?.CopyCommonAttributes(action, isTeamOpposite: false);
        // NoAssist only applies to made shots: a make without an assist gives true, a make with
        // one gives false, and a miss gives null.
        action.NoAssist = action.Succeeded ? action.Assist == null : null;
        
        // taking care of block
        action.Block?.CopyCommonAttributes(action, isTeamOpposite: true);
        // NoBlock is the reverse: a miss without a block gives true, a miss with one gives false,
        // and a make gives null.
        action.NoBlock = action.Succeeded ? null : action.Block == null;
        

        // The shot is raised first, then each attached child, so consumers see the parent's new
        // state before its children.
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime);
        
        if (action.Assist != null)
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), action.Assist, @event.UtcEventTime);
        
        if (action.Block != null)
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), action.Block, @event.UtcEventTime);
    }
}
