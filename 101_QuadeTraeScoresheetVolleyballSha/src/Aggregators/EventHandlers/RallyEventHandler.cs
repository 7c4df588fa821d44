/*
 * Keeps a fixture's action log in step with rally events. Each handler either builds new rally,
 * serve and point actions, or edits a rally already in the log, which it finds by the event's
 * aggregate id. Most handlers get (or create) the fixture's log value through the shared
 * aggregator, change the log, then report the change through the aggregator's game-action events,
 * passing along the log's rebootstrapping flag. RegisterEvents must run before any of these events
 * is dispatched, or none of the handlers are reached.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using QuadeTra.LiveStats.Aggregation.Dispatchers;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers
{
    public class RallyEventHandler : IEventHandler
    {
        /// <summary>
        /// Supplies the event dispatcher, the per-fixture log values and the game-action
        /// notifications used by every handler.
        /// </summary>
        private readonly SharedActionAggregator _aggregator;

        public RallyEventHandler(SharedActionAggregator aggregator)
        {
            _aggregator = aggregator;
        }

        /// <summary>
        /// Binds each of the eight event types to the HandleEvent overload whose parameter matches
        /// it; the compiler picks the overload from the generic type argument.
        /// </summary>
        public void RegisterEvents()
        {
            var dispatcher = _aggregator.EventDispatcher;
            dispatcher.Register<ServedAndRallyStartedEvent>(this, HandleEvent);
            dispatcher.Register<PointAddedAndRallyClosedEvent>(this, HandleEvent);
            dispatcher.Register<RallyEditedEvent>(this, HandleEvent);
            dispatcher.Register<RallyInsertedEvent>(this, HandleEvent);
            dispatcher.Register<RallyAddedEvent>(this, HandleEvent);
            dispatcher.Register<RallyClosedEvent>(this, HandleEvent);
            dispatcher.Register<RallyInsertedEventV2>(this, HandleEvent);
            dispatcher.Register<RallyEditedEventV2>(this, HandleEvent);
        }

        /// <summary>
        /// The serve is linked to the rally through the event's aggregate id, the same value the
        /// rally is built from. Both share the event time and set number.
        /// </summary>
        private void HandleEvent(ServedAndRallyStartedEvent @event)
        {
            var action = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var serve = new ServeAction(Guid.NewGuid(), @event.UtcEventTime, @event.GamesetNumber, @event.AggregateId)
            {
                ServerId = @event.ServerId,
                ServerPosition = @event.ServerPosition
            };
            var rally = new RallyAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber)
                        {
                            ServingTeam = @event.ServingTeam,
                            Serve = serve
                        };
            // Writes serve and rally into the log first, then hands the rally to the aggregator's
            // own add path.
            action.ActionLog.AddRallyAction(serve, rally);
            _aggregator.AddGameAction(@event, rally);
        }

        /// <summary>
        /// Closes an open rally by attaching a fresh point. Any point already on the rally is
        /// replaced, not updated.
        /// </summary>
        private void HandleEvent(PointAddedAndRallyClosedEvent @event)
        {
            var action = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var rally = action.ActionLog.UpdateGameAction<RallyAction>(
                @event.AggregateId,
                x =>
                {
                    // The set number is taken from the stored rally, not from the event.
                    var point = new PointAction(Guid.NewGuid(), @event.UtcEventTime, x.GamesetNumber, x.Id)
                    {
                        WinnerTeamId = @event.WinnerTeamId
                    };
                    x.Point = point;
                });
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event,
                action.IsRebootstrapping, rally);
        }

        private void HandleEvent(RallyEditedEvent @event)
        {
            var actionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var rallyAction = actionValue.ActionLog.UpdateGameAction<RallyAction>(
                @event.AggregateId,
                x =>
                {
                    x.ServingTeam = @event.Rally.ServingTeam;
                    x.Serve.ServerId = @event.Rally.ServerId;
                    // A null winner reopens the rally by dropping its point. A winner creates a
                    // point only if none exists; otherwise the existing point keeps its id and
                    // time. For example, a rally won by team A and edited to team B keeps the same
                    // PointAction, with only WinnerTeamId changed.
                    if (@event.Rally.WinnerTeamId == null)
                    {
                        if (x.Point != null)
                        {
                            x.Point = null;
                        }
                    }
                    else
                    {
                        if (x.Point == null)
                        {
                            x.Point = new PointAction(Guid.NewGuid(), @event.UtcEventTime, x.GamesetNumber, x.Id);
                        }
                        x.Point.WinnerTeamId = @event.Rally.WinnerTeamId.Value;
                    }
                    x.IsUserFlagged = @event.IsUserFlagged;
                });
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, actionValue.IsRebootstrapping, rallyAction);
        }

        /// <summary>
        /// Carries a full rally snapshot, so the serve and an optional point are built together
        /// with the rally, which is then placed after AfterActionId.
        /// </summary>
        private void HandleEvent(RallyInsertedEvent @event)
        {
            var action = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var rally = new RallyAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber)
                        {
                            ServingTeam = @event.Rally.ServingTeam,
                            IsUserFlagged = @event.IsUserFlagged
                        };
            var serve = new ServeAction(Guid.NewGuid(), @event.UtcEventTime, @event.GamesetNumber, rally.Id)
                        {
                            ServerId = @event.Rally.ServerId,
                            ServerPosition = @event.Rally.ServerPosition
                        };
            action.ActionLog.AddRallyAction(serve, rally);
            // The point is attached only when the snapshot names a winner. Otherwise the rally is
            // inserted without a point.
            if (@event.Rally.WinnerTeamId != null)
            {
                var point = new PointAction(Guid.NewGuid(), @event.UtcEventTime, @event.GamesetNumber, rally.Id)
                            {
                                WinnerTeamId = @event.Rally.WinnerTeamId.Value
                            };
                rally.Point = point;
            }
            action.ActionLog.AddGameActionAfter(@event.AfterActionId, rally);
            _aggregator.GameActionsEvents.RaiseGameActionAddedAfter(@event,
                action.IsRebootstrapping, @event.AfterActionId, rally);
        }

        /// <summary>
        /// Builds a bare rally with no serve or point and leaves both logging and notification to
        /// the aggregator's AddGameAction.
        /// </summary>
        private void HandleEvent(RallyAddedEvent @event)
        {
            var rally = new RallyAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber)
                        {
                            ServingTeam = @event.ServingTeam
                        };
            _aggregator.AddGameAction(@event, rally);
        }

        private void HandleEvent(RallyClosedEvent @event)
        {
            var action = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            // The empty lambda changes no fields, but the rally is still looked up so listeners
            // get an update notification for it.
            var rally = action.ActionLog.UpdateGameAction<RallyAction>(
                @event.AggregateId,
                x => { });
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event,
                action.IsRebootstrapping, rally);
        }

        /// <summary>
        /// Changes only the serving team. Server, point and user flag stay as they are.
        /// </summary>
        private void HandleEvent(RallyEditedEventV2 @event)
        {
            var actionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var rallyAction = actionValue.ActionLog.UpdateGameAction<RallyAction>(
                @event.AggregateId,
                x =>
                {
                    x.ServingTeam = @event.ServingTeam;
                });
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, actionValue.IsRebootstrapping, rallyAction);
        }

        /// <summary>
        /// Unlike the first insert event, builds a rally without serve or point and places it
        /// directly after AfterActionId, announcing it with that anchor id.
        /// </summary>
        private void HandleEvent(RallyInsertedEventV2 @event)
        {
            var action = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var rally = new RallyAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber)
            {
                ServingTeam = @event.ServingTeam,
                IsUserFlagged = @event.IsUserFlagged
            };
            action.ActionLog.AddGameActionAfter(@event.AfterActionId, rally);
            _aggregator.GameActionsEvents.RaiseGameActionAddedAfter(@event,
                action.IsRebootstrapping, @event.AfterActionId, rally);
        }
    }
}
