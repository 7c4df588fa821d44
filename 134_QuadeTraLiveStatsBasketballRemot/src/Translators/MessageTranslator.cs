/*
 * Turns incoming remote-data events into outbound BasketballEvent messages. CreateMessages uses
 * dynamic dispatch to pick a Create overload from the event's runtime type. Clock overloads build
 * a single event from the current game state. Action-edit overloads look the action up in the
 * action log and re-map it by model type. Every resulting message is then stamped with correlation
 * id, version, tags, confidence and publish time. The result is lazy, so that stamping happens
 * each time the caller enumerates it.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Participation;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Substitution;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.TimeOut;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using MatchState.Platform.Ingestion.Contracts.Basketball;
using MatchState.Platform.Ingestion.Contracts.Basketball.Clocks;
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;
using MatchState.Platform.Ingestion.Contracts.Basketball.Rebounds;
using MatchState.Platform.Ingestion.Contracts.Basketball.Substitutions;
using Microsoft.Extensions.Logging;
using Metadata = QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Metadata;
using Period = MatchState.Platform.Ingestion.Contracts.Basketball.Common.Period;
using PeriodStatus = MatchState.Platform.Ingestion.Contracts.Basketball.Common.PeriodStatus;

namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Translators;

public sealed partial class MessageTranslator : IMessageTranslator
{
    private readonly IFoulTracker _foulTracker;
    /// <summary>
    /// Supplies the PublishedUtc stamp written in MapCommonAuditFields.
    /// </summary>
    private readonly TimeProvider _timeProvider;
    private const string ScoreReliabilityReason = "Score unreliable";

    /// <summary>
    /// The three clock overloads differ only in the ClockStatus they pass; they read the game state
    /// and ignore the RemoteDataValue.
    /// </summary>
    private static IEnumerable<BasketballEvent> Create(ClockAdjustedEventDto @event, RemoteDataValue e, GameValue actionLogValue)
    {
        return CreateClockEvent(actionLogValue.GameState, @event, ClockStatus.Adjusted, @event.IsFromClockDevice);
    }

    private static IEnumerable<BasketballEvent> Create(ClockStartedEventDto @event, RemoteDataValue e, GameValue actionLogValue)
    {
        return CreateClockEvent(actionLogValue.GameState, @event, ClockStatus.Started, @event.IsFromClockDevice);
    }

    private static IEnumerable<BasketballEvent> Create(ClockStoppedEventDto @event, RemoteDataValue e, GameValue actionLogValue)
    {
        return CreateClockEvent(actionLogValue.GameState, @event, ClockStatus.Stopped, @event.IsFromClockDevice);
    }

    /// <summary>
    /// As an iterator this yields one event per enumeration, with a fresh Guid each time, so
    /// enumerating the result twice gives two different ids. Start and end clock are both the
    /// current remaining time, so the event spans zero game time.
    /// </summary>
    private static IEnumerable<BasketballEvent> CreateClockEvent(GameStateValue value, EventDto @event, ClockStatus status, bool isFromDevice)
    {
        yield return new ClockEvent
        {
            Id = Guid.NewGuid().ToString(),
            EventType = MapEventType<ClockEvent>(),
            StartGameClock = value.GameClock.RemainingTime,
            EndGameClock = value.GameClock.RemainingTime,
            Attributes = new ClockAttributes
            {
                IsCompleted = true,
                IsFromDevice = isFromDevice,
                Status = status
            },
            Period = MapCurrentPeriod(value),
            Audit = MapAuditFields(Metadata.FromRegisteredEvent(@event))
        };
    }

    /// <summary>
    /// Each action-edit overload re-maps the affected action by its GameActionId, so the output
    /// reflects the action's state in the log rather than the edit itself.
    /// </summary>
    private IEnumerable<BasketballEvent> Create(GameActionFieldLocationModifiedEventDto @event, RemoteDataValue value, GameValue gameValue)
    {
        return MapEventWithCommonData(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(GameActionTimeModifiedEventDto @event, RemoteDataValue value, GameValue gameValue)
    {
        return MapEventWithCommonData(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(GameActionRemovedEventDto @event, RemoteDataValue value, GameValue gameValue)
    {
        return MapEventWithCommonData(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(GameActionConfirmedEventDto @event, RemoteDataValue value, GameValue gameValue)
    {
        return MapEventWithCommonData(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(ActionOnHoldChangedEventDto @event, RemoteDataValue value, GameValue gameValue)
    {
        return MapEventWithCommonData(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(GameActionsMovedEventDto @event, RemoteDataValue value, GameValue gameValue)
    {
        return MapMovedAction(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> MapEventWithCommonData(GameActionEventDto @event, RemoteDataValue value, GameValue gameValue)
    {
        return MapCommonBasketballEvent(@event.GameActionId, value, gameValue);
    }

    private IEnumerable<BasketballEvent> MapMovedAction(GameActionsMovedEventDto @event, RemoteDataValue value, GameValue gameValue)
    {

        // Ids are walked from last to first, so for ids [4, 7, 9] the events for 9 are yielded
        // before those for 7 and 4.
        var gameEventIds = @event.GameEventIds.Reverse();
        foreach (var actionId in gameEventIds)
        {
            // Materialised so the same messages can be yielded and then inspected below without
            // running the mapping, and its Guid generation, a second time.
            BasketballEvent[] messages = [.. MapMoveBasketballEvents(actionId, value, gameValue)];
            foreach (var message in messages)
            {
                var insertedAfterAction =
                    InsertionTargetResolver.ResolveSupportedInsertionTargetAction(
                        new GameActionRelativePositionDto(@event.TargetEventIdToInsertAfter, RelativeOrderDto.Before),
                        actionId,
                        gameValue.ActionLog);

                // Null when the resolver finds no target, which leaves the message without an
                // insertion anchor.
                message.InsertedBeforeEventId = insertedAfterAction?.ResolveUefId();
                // The move time overwrites the edited and updated times that the mapping took from
                // the action's metadata.
                message.Audit.EditedUtc = @event.UtcEventTime;
                message.Audit.UpdatedUtc = @event.UtcEventTime;

                yield return message;
            }

            // Stops after the first id whose mapping starts with a substitution event, so the
            // remaining ids are not mapped. An id that maps to no events gives null here and the
            // loop continues.
            if (messages.FirstOrDefault() is SubstitutionEvent)
                break;
        }
    }

    /// <summary>
    /// A substitution is mapped as its whole substitution group for both teams instead of as a
    /// single action. A scoring action that carries a rebound gets its rebound events appended
    /// after its own.
    /// </summary>
    private IEnumerable<BasketballEvent> MapMoveBasketballEvents(int actionId, RemoteDataValue value, GameValue gameValue)
    {
        var action = gameValue.ActionLog.GetGameActionOrThrow<GameAction>(actionId);

        if (action is SubstitutionModel substitution)
        {
            return MapMovedSubstitutions(substitution.SubstitutionGroupId, gameValue.ActionLog, _bothTeams);
        }

        var commonMessages = MapCommonBasketballEvent(actionId, value, gameValue);

        var reboundMessages = action is ScoringActionModel { Rebound: not null } scoringAction
            ? MapRebound(scoringAction.Rebound, gameValue.ActionLog)
            : Array.Empty<ReboundEvent>();

        // Concat is lazy, so the rebound events are built only when the caller reaches them.
        return commonMessages.Concat(reboundMessages);
    }

    /// <summary>
    /// Arms are tested top to bottom, so if one model type derives from another, the earlier arm
    /// wins. Action types not listed produce no events.
    /// </summary>
    private IEnumerable<BasketballEvent> MapCommonBasketballEvent(int actionId, RemoteDataValue value, GameValue gameValue)
    {
        var action = gameValue.ActionLog.GetGameActionOrThrow<GameAction>(actionId);

        return action switch
        {
            FieldGoalModel m => MapFieldGoal(m, gameValue.ActionLog),
            FreeThrowModel ft => MapFreeThrow(ft, value, gameValue),
            TurnoverModel m => MapTurnover(m, gameValue.ActionLog),
            OffensiveFoulTurnoverModel m => MapOffensiveFoulTurnover(m, gameValue.ActionLog),
            StealModel m => MapSteal(m, gameValue.ActionLog),
            AssistModel m => MapAssist(m, value, gameValue),
            BlockModel m => MapBlock(m, gameValue.ActionLog),
            FoulModel m => MapFoul(m, value, gameValue),
            FoulOnModel m => MapFoulOn(m, value, gameValue),
            ReboundModel m => MapRebound(m, gameValue.ActionLog),
            HeadCoachChallengeModel m => MapHeadCoachChallenge(m, gameValue.ActionLog),
            TimeOutModel m => MapTimeout(m, gameValue.ActionLog),
            ParticipationModel m => MapParticipation(m, gameValue.ActionLog, _bothTeams),
            _ => Array.Empty<BasketballEvent>()
        };
    }

    public MessageTranslator(IFoulTracker foulTracker, TimeProvider timeProvider)
    {
        _foulTracker = foulTracker;
        _timeProvider = timeProvider;
    }

    /// <summary>
    /// Rules updates are dropped before dispatch and produce no messages.
    /// </summary>
    public IEnumerable<BasketballEvent> CreateMessages(EventDto @event, RemoteDataValue value, GameValue actionLogValue)
    {
        if (@event is GameRulesUpdatedEventDto)
            return Array.Empty<BasketballEvent>();

        // The cast to dynamic makes overload resolution happen at runtime on the event's actual
        // type. An event type with no specific overload falls through to the EventDto catch-all
        // and yields nothing.
        IEnumerable<BasketballEvent> messages = Create((dynamic)@event, value, actionLogValue);
        // Select is deferred: PublishedUtc is read from the time provider when each message is
        // enumerated, not when CreateMessages returns.
        return messages.Select(message => MapUnifiedEventCommonFields(message, @event));
    }

    /// <summary>
    /// Least specific overload; the runtime binder picks it only when no overload matches the
    /// event's actual type more closely.
    /// </summary>
    private static IEnumerable<BasketballEvent> Create(EventDto e, RemoteDataValue _1, GameValue _2)
    {
        return Array.Empty<BasketballEvent>();
    }   

    /// <summary>
    /// Mutates and returns the same instance. Tags are reset to an empty collection, replacing
    /// anything the mapping set.
    /// </summary>
    private BasketballEvent? MapUnifiedEventCommonFields(BasketballEvent? uef, Event @event)
    {
        if (uef is null)
            return null;

        uef.CorrelationId = @event.Metadata.CorrelationId.ToString();
        uef.Version = "2.0.0";
        uef.Tags = [];

        return MapCommonAuditFields(uef);
    }

    private BasketballEvent MapCommonAuditFields(BasketballEvent uef)
    {
        // Every outgoing message gets the same unflagged confidence with score 1.
        uef.Audit.Confidence = new Confidence { Flagged = false, Score = 1 };
        uef.Audit.PublishedUtc = _timeProvider.UtcNow();

        return uef;
    }

    /// <summary>
    /// Removes every "Event" substring from the type name, e.g. ClockEvent becomes "Clock" and
    /// SubstitutionEvent becomes "Substitution".
    /// </summary>
    private static string MapEventType<TEvent>() where TEvent : BasketballEvent
    {
        return typeof(TEvent).Name.Replace(nameof(Event), "");
    }

    private static Period MapCurrentPeriod(GameStateValue value)
    {
        PeriodInfoModel currentPeriodInfo = value.CurrentPeriodInfo;

        // With no period info yet, the period is reported as period 1, regular and pending.
        if (currentPeriodInfo is null)
        {
            return new Period
            {
                Number = 1,
                Type = PeriodType.Regular,
                Status = PeriodStatus.Pending
            };
        }

        return MapPeriod(currentPeriodInfo);
    }

    /// <summary>
    /// This overload has no status to read and always reports InProgress.
    /// </summary>
    private static Period MapPeriod(Aggregators.Common.Period period)
    {
        return new Period
        {
            Number = period.Number,
            Type = period.IsOvertime ? PeriodType.Overtime : PeriodType.Regular,
            Status = PeriodStatus.InProgress
        };
    }

    /// <summary>
    /// Unlike the overload above, status is taken from the period info, so a finished period is
    /// reported as Finished.
    /// </summary>
    private static Period MapPeriod(PeriodInfoModel period)
    {
        return new Period
        {
            Number = period.Period.Number,
            Type = period.Period.IsOvertime ? PeriodType.Overtime : PeriodType.Regular,
            Status = MapPeriodStatus(period.Status)
        };
    }

    /// <summary>
    /// Finished and Confirmed both map to Finished; any status not listed maps to Unknown.
    /// </summary>
    private static PeriodStatus MapPeriodStatus(Aggregators.Common.PeriodStatus periodStatus)
    {
        return periodStatus switch
        {
            Aggregators.Common.PeriodStatus.Pending => PeriodStatus.Pending,
            Aggregators.Common.PeriodStatus.InProgress => PeriodStatus.InProgress,
            Aggregators.Common.PeriodStatus.Finished => PeriodStatus.Finished,
            Aggregators.Common.PeriodStatus.Confirmed => PeriodStatus.Finished,
            _ => PeriodStatus.Unknown
        };
    }

    /// <summary>
    /// Start, end, confirmed and created all take the action's creation time. Edited, updated,
    /// deleted and inserted pass through unchanged and may be null.
    /// </summary>
    private static AuditFields MapAuditFields(Metadata metadata)
    {
        return new AuditFields
        {
            StartUtc = metadata.CreatedUtc,
            EndUtc = metadata.CreatedUtc,
            ConfirmedUtc = metadata.CreatedUtc,
            CreatedUtc = metadata.CreatedUtc,
            EditedUtc = metadata.EditedUtc,
            UpdatedUtc = metadata.UpdatedUtc,
            DeletedUtc = metadata.DeletedUtc,
            InsertedUtc = metadata.InsertedUtc,
        };
    }

    /// <summary>
    /// A null action passes a null player on, leaving the null case to the player overload.
    /// </summary>
    private static Participant MapActionParticipant(GameAction? action, ActionLogValue value, ParticipantType participantType)
    {
        return MapActionParticipant(action?.Player, value, participantType);
    }
}
