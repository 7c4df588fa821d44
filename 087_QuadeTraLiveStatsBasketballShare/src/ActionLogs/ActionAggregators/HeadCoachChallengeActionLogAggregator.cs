/*
 * Creates and edits head coach challenge actions in a fixture's action log. Registered and
 * Inserted events build a new HeadCoachChallengeModel: the first is added with AddGameAction, the
 * second is placed at the position the event gives. Both raise an added notification carrying the
 * order the log assigned. The other four events fetch the existing challenge by id as that model
 * type, overwrite some of its fields and stamp UpdatedUtc before raising an updated notification.
 * RegisterEvents must run before any of these handlers is reached.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.HeadCoachChallenge;
using static QuadeTra.LiveStats.Basketball.DataContracts.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.HeadCoachChallenge;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators;

internal sealed class HeadCoachChallengeActionLogAggregator(ActionLogAggregator aggregator)
{
    public void RegisterEvents()
    {
        aggregator.EventDispatcher.Register<HeadCoachChallengeRegisteredEventDto>(this, HandleEvent);
        aggregator.EventDispatcher.Register<HeadCoachChallengeTypeAssignedEventDto>(this, HandleEvent);
        aggregator.EventDispatcher.Register<HeadCoachChallengeOutcomeAssignedEventDto>(this, HandleEvent);
        aggregator.EventDispatcher.Register<HeadCoachChallengeInsertedEventDto>(this, HandleEvent);
        aggregator.EventDispatcher.Register<HeadCoachChallengeEditedEventDto>(this, HandleEvent);
        aggregator.EventDispatcher.Register<HeadCoachChallengePeriodTimeSetEventDto>(this, HandleEvent);
    }

    private void HandleEvent(HeadCoachChallengeRegisteredEventDto @event)
    {
        var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // A registered challenge takes only its id, game time and team from the event; subtype and
        // outcome are set later by the type and outcome events.
        var model = new HeadCoachChallengeModel(@event.GameActionId, @event.GameTime.ToAggregatorInGameTime(), @event.TeamId)
        {
            Metadata = Models.Common.Metadata.FromRegisteredEvent(@event)
        };
        // AddGameAction reports the order the log gave the new action, and the added notification
        // passes it on to listeners.
        actionLog.AddGameAction(model, out var order);
        aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), model, @event.UtcEventTime, order);
    }

    private void HandleEvent(HeadCoachChallengeTypeAssignedEventDto @event)
    {
        var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The action is fetched as a challenge model so its subtype and outcome fields can be set
        // directly.
        var action = actionLog.GetGameAction<HeadCoachChallengeModel>(@event.GameActionId);
        action.SubType = @event.SubType.ToAggregatorChallengeSubtype();
        // Assigning a subtype counts as an update only; EditedUtc is left unchanged.
        action.Metadata.UpdatedUtc = @event.UtcEventTime;
        aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime);
    }

    private void HandleEvent(HeadCoachChallengeOutcomeAssignedEventDto @event)
    {
        var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var action = actionLog.GetGameAction<HeadCoachChallengeModel>(@event.GameActionId);
        action.Outcome = @event.Outcome.ToAggregatorChallengeOutcome();
        // Like the subtype event, setting the outcome stamps UpdatedUtc but not EditedUtc.
        action.Metadata.UpdatedUtc = @event.UtcEventTime;
        aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime);
    }

    private void HandleEvent(HeadCoachChallengeInsertedEventDto @event)
    {
        var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // Unlike registration, an inserted challenge arrives complete with outcome and subtype.
        var model = new HeadCoachChallengeModel(@event.GameActionId, @event.GameTime.ToAggregatorInGameTime(), @event.TeamId)
        {
            Metadata = Models.Common.Metadata.FromInsertedEvent(@event),
            Outcome = @event.Outcome.ToAggregatorChallengeOutcome(),
            SubType = @event.SubType.ToAggregatorChallengeSubtype()
        };
        // The event's anchor action id and order decide where the challenge goes; the order the
        // log assigns is passed to the notification, and isInserted marks it as an insertion.
        actionLog.InsertGameAction(model, @event.Position.GameActionId, @event.Position.Order, out var order);
        aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), model, @event.UtcEventTime, order, isInserted: true);
    }

    private void HandleEvent(HeadCoachChallengeEditedEventDto @event)
    {
        var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // An edit overwrites game time, team, outcome and subtype together, so every editable
        // field comes from the event.
        var action = actionLog.GetGameAction<HeadCoachChallengeModel>(@event.GameActionId);
        action.InGameTime = @event.GameTime.ToAggregatorInGameTime();
        action.TeamId = @event.TeamId;
        action.Outcome = @event.Outcome.ToAggregatorChallengeOutcome();
        action.SubType = @event.SubType.ToAggregatorChallengeSubtype();
        // Edits stamp both EditedUtc and UpdatedUtc with the same event time.
        action.Metadata.EditedUtc = @event.UtcEventTime;
        action.Metadata.UpdatedUtc = @event.UtcEventTime;
        aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime);
    }

    private void HandleEvent(HeadCoachChallengePeriodTimeSetEventDto @event)
    {
        var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var action = actionLog.GetGameAction<HeadCoachChallengeModel>(@event.GameActionId);
        // The whole in-game time is replaced from the event's game time, not only the clock value.
        action.InGameTime = @event.GameTime.ToAggregatorInGameTime();
        action.Metadata.UpdatedUtc = @event.UtcEventTime;
        aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime);
    }
}
