/*
 * Builds turnover actions in each fixture's action log and applies later changes to them. A
 * turnover may arrive in steps, registered with time, team and location and then allocated to a
 * player and given a type, or complete in one inserted event, while an edit rewrites every field
 * at once. Each change is reported through the shared ActionLogAggregator: new actions via
 * RaiseActionAddedAfter with their position, changes via RaiseActionUpdated. Edits also pass to a
 * linked steal, which gets its own update notification.
 */
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;
using TurnoverModel = QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover.TurnoverModel;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators;

internal sealed class TurnoverActionLogAggregator
{
    private readonly ActionLogAggregator _aggregator;

    public TurnoverActionLogAggregator(ActionLogAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    public void RegisterEvents()
    {
        Dispatcher eventDispatcher = _aggregator.EventDispatcher;

        eventDispatcher.Register<TurnoverRegisteredEventDto>(this, HandleEvent);
        eventDispatcher.Register<TurnoverAllocatedEventDto>(this, HandleEvent);
        eventDispatcher.Register<TurnoverTypeAssignedEventDto>(this, HandleEvent);
        
        eventDispatcher.Register<TurnoverInsertedEventDto>(this, HandleEvent);
        eventDispatcher.Register<TurnoverEditedEventDto>(this, HandleEvent);
    }

    private void HandleEvent(TurnoverRegisteredEventDto @event)
    {
        const bool insert = false;
        
        ActionLogValue logValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // Location is optional, and without it the turnover has no field location.
        var fieldLocationModel = @event.Location?.ToAggregatorActionPosition();

        // Player and subtype are left unset here and filled in by the allocated and type-assigned
        // events.
        var turnover = new TurnoverModel
        {
            Id = @event.GameActionId, 
            InGameTime = @event.GameTime.ToAggregatorInGameTime(), 
            FieldLocation = fieldLocationModel, 
            TeamId = @event.TeamId, 
            Metadata = Models.Common.Metadata.FromRegisteredEvent(@event)
        };

        logValue.AddGameAction(turnover, out int? actualPosition);

        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), turnover, @event.UtcEventTime, actualPosition, insert);
    }

    private void HandleEvent(TurnoverAllocatedEventDto @event)
    {
        ActionLogValue logValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        TurnoverModel turnover = logValue.GetGameAction<TurnoverModel>(@event.GameActionId);

        // The player is resolved against the team stored on the turnover, so the team must already
        // be set by a register, insert or edit event. A null result leaves the turnover without a
        // player.
        turnover.Player = logValue.GetPlayer(turnover.TeamId, @event.PlayerId);
        
        // Allocation and typing only touch UpdatedUtc, since EditedUtc is set only by the edit
        // handler.
        turnover.Metadata.UpdatedUtc = @event.UtcEventTime;

        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), turnover, @event.UtcEventTime);
    }

    private void HandleEvent(TurnoverTypeAssignedEventDto @event)
    {
        ActionLogValue logValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        
        TurnoverModel turnover = logValue.GetGameAction<TurnoverModel>(@event.GameActionId);

        // Replaces any subtype set by an earlier event.
        turnover.Subtype = @event.TurnoverType.ToAggregatorTurnoverSubtype();
        
        turnover.Metadata.UpdatedUtc = @event.UtcEventTime;
        
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), turnover, @event.UtcEventTime);
    }

    private void HandleEvent(TurnoverInsertedEventDto @event)
    {
        const bool insert = true;

        ActionLogValue logValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var fieldLocationModel = @event.Location?.ToAggregatorActionPosition();

        // Insert events carry every field, so player and subtype are resolved at once rather than
        // by follow-up events.
        var turnover = new TurnoverModel
        {
            Id = @event.GameActionId, 
            InGameTime = @event.GameTime.ToAggregatorInGameTime(), 
            FieldLocation = fieldLocationModel, 
            TeamId = @event.TeamId, 
            Subtype = @event.TurnoverType.ToAggregatorTurnoverSubtype(), 
            Player = logValue.GetPlayer(@event.TeamId, @event.PlayerId), 
            Metadata = Models.Common.Metadata.FromInsertedEvent(@event)
        };

        // The anchor action id and order come from the event's Position, and the chosen index is
        // reported through actualPosition.
        logValue.InsertGameAction(turnover, @event.Position.GameActionId, @event.Position.Order, out int? actualPosition);

        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), turnover, @event.UtcEventTime, actualPosition, insert);
    }

    private void HandleEvent(TurnoverEditedEventDto @event)
    {
        ActionLogValue logValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        TurnoverModel turnover = logValue.GetGameAction<TurnoverModel>(@event.GameActionId);

        turnover.InGameTime = @event.GameTime.ToAggregatorInGameTime();
        turnover.TeamId = @event.TeamId;
        // The player is looked up with the edited team, so a change of team and player in one edit
        // resolves against the new team.
        turnover.Player = logValue.GetPlayer(@event.TeamId, @event.PlayerId);
        turnover.Subtype = @event.TurnoverType.ToAggregatorTurnoverSubtype();
        // A missing location on the edit clears any previously stored location.
        turnover.FieldLocation = @event.Location?.ToAggregatorActionPosition();

        turnover.Metadata.EditedUtc = @event.UtcEventTime;
        turnover.Metadata.UpdatedUtc = @event.UtcEventTime;

        // A linked steal copies the edited common attributes from its turnover, and NoSteal is
        // cleared when a steal exists.
        turnover.Steal?.CopyCommonAttributes(turnover);
        if (turnover.Steal != null)
            turnover.NoSteal = false;

        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), turnover, @event.UtcEventTime);

        // The steal gets its own update after the turnover's, with the same correlation id and
        // event time.
        if (turnover.Steal != null)
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), turnover.Steal, @event.UtcEventTime);
    }
}
