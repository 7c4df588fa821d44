/*
 * Builds and maintains timeout actions in each fixture's action log. A registered timeout is
 * appended, an inserted one is placed relative to an existing action, and an edit rewrites the
 * stored model. Each handler then notifies through the shared ActionLogAggregator, passing the
 * event's correlation id and UTC time. RegisterEvents attaches the handlers to the aggregator's
 * dispatcher.
 */
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.TimeOut;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators;

internal sealed class TimeoutActionLogAggregator
{
    private readonly ActionLogAggregator _aggregator;

    public TimeoutActionLogAggregator(ActionLogAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    public void RegisterEvents()
    {
        Dispatcher eventDispatcher = _aggregator.EventDispatcher;

        eventDispatcher.Register<TimeoutRegisteredEventDto>(this, HandleEvent);
        eventDispatcher.Register<TimeoutInsertedEventDto>(this, HandleEvent);
        eventDispatcher.Register<TimeoutEditedEventDto>(this, HandleEvent);
    }

    private void HandleEvent(TimeoutRegisteredEventDto @event)
    {
        // The insert flag tells RaiseActionAddedAfter whether the action came from AddGameAction
        // (false) or InsertGameAction (true).
        const bool insert = false;

        ActionLogValue logValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // Registered timeouts get no blood-rule or call-review flags here; only the insert and
        // edit events set them.
        var timeOut = new TimeOutModel(@event.GameActionId, @event.GameTime.ToAggregatorInGameTime(), @event.TimeoutType.ToAggregatorTimeOutType(), @event.TeamId)
        {
            Metadata = Models.Common.Metadata.FromRegisteredEvent(@event)
        };

        // actualPosition is the index the log reports for the new action, passed on unchanged to
        // listeners.
        logValue.AddGameAction(timeOut, out int? actualPosition);

        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), timeOut, @event.UtcEventTime, actualPosition, insert);
    }

    private void HandleEvent(TimeoutInsertedEventDto @event)
    {
        const bool insert = true;
        
        ActionLogValue logValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var timeOut = new TimeOutModel(@event.GameActionId, @event.GameTime.ToAggregatorInGameTime(), @event.TimeoutType.ToAggregatorTimeOutType(), @event.TeamId)
        {
            IsBloodRule = @event.IsBloodRule,
            IsCallReview = @event.IsCallReview,
            Metadata = Models.Common.Metadata.FromInsertedEvent(@event)
        };

        // The anchor action id and order come from the event's Position, and the index the log
        // settles on is reported back through actualPosition.
        logValue.InsertGameAction(timeOut, @event.Position.GameActionId, @event.Position.Order, out int? actualPosition);

        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), timeOut, @event.UtcEventTime, actualPosition, insert);
    }

    private void HandleEvent(TimeoutEditedEventDto @event)
    {
        ActionLogValue logValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The timeout must already be in the log, and every editable field is overwritten rather
        // than merged.
        TimeOutModel timeOut = logValue.GetGameAction<TimeOutModel>(@event.GameActionId);
        
        timeOut.InGameTime = @event.GameTime.ToAggregatorInGameTime();
        timeOut.TeamId = @event.TeamId;
        timeOut.Subtype = @event.TimeoutType.ToAggregatorTimeOutType();
        timeOut.IsBloodRule = @event.IsBloodRule;
        timeOut.IsCallReview = @event.IsCallReview;   
        
        // An edit stamps both EditedUtc and UpdatedUtc with the event time.
        timeOut.Metadata.EditedUtc = @event.UtcEventTime;
        timeOut.Metadata.UpdatedUtc = @event.UtcEventTime;
        
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), timeOut, @event.UtcEventTime);
    }
}
