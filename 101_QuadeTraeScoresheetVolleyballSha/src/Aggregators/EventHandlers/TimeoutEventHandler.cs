/*
 * Maps timeout events onto timeout actions in a fixture's action log. An added event builds a new
 * action and passes it to the aggregator's AddGameAction. An edited event overwrites the timeout
 * fields and user flag of the existing action and raises an update. An inserted event builds a
 * complete action, places it after a given action and raises an added-after notification. End
 * times differ between the two: an edit uses the edit's own time, while an insert adds the
 * duration to the event time.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Timeout;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Timeout;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers
{
    
    public class TimeoutEventHandler : IEventHandler
    {
        private readonly SharedActionAggregator _aggregator;

        public TimeoutEventHandler(SharedActionAggregator aggregator)
        {
            _aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            var dispatch = _aggregator.EventDispatcher;

            dispatch.Register<TimeoutAddedEvent>(this, HandleEvent);
            dispatch.Register<TimeoutEditedEvent>(this, HandleEvent);
            dispatch.Register<TimeoutInsertedEvent>(this, HandleEvent);
        }

        private void HandleEvent(TimeoutAddedEvent @event)
        {
            // Added timeouts set neither a user flag nor an end time, so both keep their defaults,
            // unlike edits and inserts.
            var action = new TimeoutAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber)
            {
                TeamId = @event.Timeout.TeamId, 
                TimeoutType = @event.Timeout.Type,
                TimeoutSubtype = @event.Timeout.Subtype,
                Count = @event.Timeout.Count,
                Duration = @event.Timeout.Duration
            };
            
            _aggregator.AddGameAction(@event, action);
        }
        
        private void HandleEvent(TimeoutEditedEvent @event)
        {
            var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var timeoutAction = value.ActionLog.UpdateGameAction<TimeoutAction>(@event.AggregateId, timeoutAction =>
            {
                timeoutAction.TeamId = @event.Timeout.TeamId;
                timeoutAction.TimeoutType = @event.Timeout.Type;
                timeoutAction.TimeoutSubtype = @event.Timeout.Subtype;
                timeoutAction.Count = @event.Timeout.Count;
                timeoutAction.Duration = @event.Timeout.Duration;
                // Every field listed here is overwritten from the event, so an edit must carry the
                // full timeout and not only the changed fields.
                timeoutAction.IsUserFlagged = @event.IsUserFlagged;

                // Only an end action without an end time gets one, set to the edit's event time; an end
                // time already present is never overwritten.
                timeoutAction.EndTime = !timeoutAction.EndTime.HasValue && timeoutAction.TimeoutSubtype == TimeoutSubtype.End
                                            ? @event.UtcEventTime
                                            : timeoutAction.EndTime;

            });
            // The notification passes the action that the update returned.
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, timeoutAction);
        }
        
        private void HandleEvent(TimeoutInsertedEvent @event)
        {
            var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            // For the End subtype the end time is the event time plus Duration in seconds, so
            // 12:00:00 plus 30 gives 12:00:30; Duration must then have a value, or Value throws.
            // Other subtypes get no end time.
            var action = new TimeoutAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber)
            {
                TeamId = @event.Timeout.TeamId,
                TimeoutType = @event.Timeout.Type,
                TimeoutSubtype = @event.Timeout.Subtype,
                Count = @event.Timeout.Count,
                Duration = @event.Timeout.Duration,
                IsUserFlagged = @event.IsUserFlagged,
                
                EndTime = @event.Timeout.Subtype == TimeoutSubtype.End ? (DateTime?)@event.UtcEventTime.AddSeconds(@event.Timeout.Duration.Value) : null
            };
            // The action is inserted after AfterActionId instead of being appended, and the
            // notification carries that id.
            value.ActionLog.AddGameActionAfter(@event.AfterActionId, action);
            _aggregator.GameActionsEvents.RaiseGameActionAddedAfter(@event, value.IsRebootstrapping, @event.AfterActionId, action);
        }
    }
}
