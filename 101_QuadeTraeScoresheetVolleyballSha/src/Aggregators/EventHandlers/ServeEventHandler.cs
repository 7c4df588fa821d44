/*
 * Records serves as child actions of rallies in the fixture's shared log. A served ball creates a
 * ServeAction inside an update of its rally, and an edit changes an existing serve the same way.
 * In both cases the notification reports the rally as updated, not the serve. Values are fetched
 * with GetSharedValue, so no log is created here.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Serve;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers;

public sealed class ServeEventHandler :
    IEventHandler
{
    private readonly SharedActionAggregator _aggregator;

    public ServeEventHandler(SharedActionAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;

        dispatcher.Register<BallServedEvent>(this, HandleEvent);
        dispatcher.Register<ServeEditedEvent>(this, HandleEvent);
    }

    private void HandleEvent(BallServedEvent @event)
    {
        var value = _aggregator.GetSharedValue(@event.FixtureId);

        var rallyAction = value
            .ActionLog
            .UpdateGameAction<RallyAction>(@event.RallyId, x =>
            {
                // The serve takes its gameset number and rally id from the rally being updated, so
                // it always belongs to that rally.
                var serveAction = new ServeAction(@event.AggregateId, @event.UtcEventTime, x.GamesetNumber, x.Id)
                {
                    ServerId = @event.ServerId,
                    ServerPosition = @event.ServerPosition
                };

                value.ActionLog.AddRallyAction(serveAction, x);
            });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, rallyAction);
    }

    private void HandleEvent(ServeEditedEvent @event)
    {
        var value = _aggregator.GetSharedValue(@event.FixtureId);

        // The serve is found by its own aggregate id, and its RallyId then locates the parent
        // rally.
        if (!value.ActionLog.TryGetRallyAction(@event.AggregateId, out ServeAction serve))
        {
            // Serve has not yet been logged
            return;
        }

        var rallyAction = value
            .ActionLog
            .UpdateGameAction<RallyAction>(serve.RallyId,
                x =>
                {
                    // The serve fetched above is changed directly while the lambda's rally
                    // parameter goes unused; wrapping the change in the rally update supplies the
                    // rally object that the notification sends.
                    serve.ServerId = @event.ServerId;
                    serve.ServerPosition = @event.ServerPosition;
                });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, rallyAction);
    }
}
