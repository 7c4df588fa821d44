/*
 * Turns court-switch events into CourtSwitchAction entries in a fixture's shared action log. An
 * added switch is appended through AddGameAction and stamped with the gameset the log currently
 * treats as current. An inserted switch carries its own gameset number and is placed at a chosen
 * position, followed by a game-action-added-after notification.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CourtSwitch;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers;

public class CourtSideEventHandler : IEventHandler
{
    private readonly SharedActionAggregator _aggregator;

    public CourtSideEventHandler(SharedActionAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;

        dispatcher.Register<CourtSwitchAddedEvent>(this, HandleEvent);
        dispatcher.Register<CourtSwitchInsertedEvent>(this, HandleEvent);
    }

    private void HandleEvent(CourtSwitchAddedEvent @event)
    {
        var sharedActionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The gameset number comes from the log's current state, not from the event, so it
        // reflects the gameset in progress when the event is handled.
        var gameAction = new CourtSwitchAction(@event.AggregateId, @event.UtcEventTime,
            sharedActionValue.Gameset.CurrentGamesetNumber, @event.TeamOnLeft);

        _aggregator.AddGameAction(@event, gameAction);
    }

    private void HandleEvent(CourtSwitchInsertedEvent @event)
    {
        var sharedActionValue = _aggregator.GetSharedValue(@event.FixtureId);
        var gameAction = new CourtSwitchAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber,
            @event.TeamOnLeft);

        // An empty AfterActionId means the switch goes at the very start of the log; the
        // notification below still receives Guid.Empty in that case.
        if (@event.AfterActionId == Guid.Empty)
        {
            sharedActionValue.ActionLog.AddAtStart(gameAction);
        }
        else
        {
            sharedActionValue.ActionLog.AddGameActionAfter(@event.AfterActionId, gameAction);
        }

        _aggregator.GameActionsEvents.RaiseGameActionAddedAfter(@event, sharedActionValue.IsRebootstrapping,
            @event.AfterActionId, gameAction);
    }
}
