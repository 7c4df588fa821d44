/*
 * Builds turnover entries in a fixture's action log from turnover events. A turnover can arrive in
 * steps. Registration creates it with time, location and team, then allocation adds the player and
 * type assignment adds the subtype, each finding the same entry by GameActionId. Inserted and
 * edited events carry all fields at once. Allocation resolves the player using the team already
 * stored on the entry, so it depends on that entry existing with its team set.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators;

internal class TurnoverActionLogAggregator
{
    private readonly ActionLogAggregator aggregator;

    public TurnoverActionLogAggregator(ActionLogAggregator aggregator)
    {
        this.aggregator = aggregator;
    }
    
    public void RegisterEvents()
    {
        var dispatcher = aggregator.EventDispatcher;

        dispatcher.Register<TurnoverRegisteredEventDto>(this, HandleEvent);
        dispatcher.Register<TurnoverAllocatedEventDto>(this, HandleEvent);
        dispatcher.Register<TurnoverTypeAssignedEventDto>(this, HandleEvent);
        dispatcher.Register<TurnoverInsertedEventDto>(this, HandleEvent);
        dispatcher.Register<TurnoverEditedEventDto>(this, HandleEvent);
    }
    
    /// <summary>
    /// Player and subtype are left unset here; the allocated and type-assigned events fill them in
    /// later on the same entry.
    /// </summary>
    private void HandleEvent(TurnoverRegisteredEventDto @event)
    {
        var value = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var gameAction = new TurnoverModel
        {
            Id = @event.GameActionId,
            InGameTime = EventTranslator.Translate(@event.GameTime),
            FieldLocation = EventTranslator.Translate(@event.Location),
            TeamId = @event.TeamId
        };
        value.AddGameAction(gameAction);
    }

    private void HandleEvent(TurnoverAllocatedEventDto @event)
    {
        var value = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var gameAction = value.GetGameAction<TurnoverModel>(@event.GameActionId);

        // The team comes from the stored entry, not from the event, so the player is looked up
        // within the team set at registration or at the last edit.
        gameAction.Player = value.GetPlayer(gameAction.TeamId, @event.PlayerId);
    }

    private void HandleEvent(TurnoverTypeAssignedEventDto @event)
    {
        var value = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var gameAction = value.GetGameAction<TurnoverModel>(@event.GameActionId);

        gameAction.Subtype = EventTranslator.ToTurnoverType(@event.TurnoverType);
    }

    private void HandleEvent(TurnoverInsertedEventDto @event)
    {
        var value = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var action = new TurnoverModel
        {
            Id = @event.GameActionId,
            InGameTime = EventTranslator.Translate(@event.GameTime),
            FieldLocation = EventTranslator.Translate(@event.Location),
            TeamId = @event.TeamId,
            Subtype = EventTranslator.ToTurnoverType(@event.TurnoverType),
            Player = value.GetPlayer(@event.TeamId, @event.PlayerId)
        };
        // Unlike registration, insertion sets the player and subtype immediately and places the
        // entry relative to another action given in Position.
        value.InsertGameAction(action, @event.Position.GameActionId, @event.Position.Order);
    }

    private void HandleEvent(TurnoverEditedEventDto @event)
    {
        var value = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var gameAction = value.GetGameAction<TurnoverModel>(@event.GameActionId);
        gameAction.InGameTime = EventTranslator.Translate(@event.GameTime);
        gameAction.TeamId = @event.TeamId;
        // The player is resolved against the event's team, which is assigned just above, so a team
        // change and a player change take effect together.
        gameAction.Player = value.GetPlayer(@event.TeamId, @event.PlayerId);
        gameAction.Subtype = EventTranslator.ToTurnoverType(@event.TurnoverType);
        gameAction.FieldLocation = EventTranslator.Translate(@event.Location);
        // If a steal is linked to this turnover, its shared attributes are refreshed from the
        // edited turnover; with no linked steal, nothing further happens.
        gameAction.Steal?.CopyCommonAttributes(gameAction, true, false);
    }
}
