/*
 * Turns turnover, steal and offensive-foul-turnover messages into published TurnoverEvent feed
 * events. Each Create overload takes the game action id from its message and looks up the current
 * model in the action log. Steal messages look up the steal's parent turnover and publish that
 * turnover, so the stealer reaches the feed as a participant of the turnover event, not as an
 * event of its own. Insertion messages also set InsertedBeforeEventId, and offensive-foul
 * turnovers are published with fixed completion and stealer attributes.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Substitution;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.TimeOut;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;
using MatchState.Platform.Ingestion.Contracts.Basketball;
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;
using MatchState.Platform.Ingestion.Contracts.Basketball.Substitutions;
using MatchState.Platform.Ingestion.Contracts.Basketball.Timeouts;
using MatchState.Platform.Ingestion.Contracts.Basketball.Turnovers;
using QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Extensions;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Basketball.Rulesets;
namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Translators
{
    public sealed partial class MessageTranslator : IMessageTranslator
    {
        #region Turnover

        /// <summary>
        /// Maps the action log's timeout subtype to the feed's timeout type; Commercial becomes
        /// Commercials, and any subtype not listed yields null.
        /// </summary>
        private static TimeoutType? MapTimeoutType(TimeOutSubtype timeoutSubtype) =>
        timeoutSubtype switch
        {
            TimeOutSubtype.Full => TimeoutType.Full,
            TimeOutSubtype.Short => TimeoutType.Short,
            TimeOutSubtype.Officials => TimeoutType.Officials,
            TimeOutSubtype.Commercial => TimeoutType.Commercials,
            _ => null
        };

        /// <summary>
        /// Registered, allocated, type-assigned and edited turnover messages all rebuild the event
        /// from the turnover's current state in the action log, so each one republishes the whole
        /// turnover, not only the field that changed.
        /// </summary>
        private static IEnumerable<BasketballEvent> Create(TurnoverRegisteredEventDto @event, RemoteDataValue e, GameValue actionLogValue)
        {
            return MapTurnover(@event, actionLogValue.ActionLog);
        }

        private static IEnumerable<BasketballEvent> Create(TurnoverAllocatedEventDto @event, RemoteDataValue e, GameValue actionLogValue)
        {
            return MapTurnover(@event, actionLogValue.ActionLog);
        }

        private static IEnumerable<BasketballEvent> Create(TurnoverTypeAssignedEventDto @event, RemoteDataValue e, GameValue actionLogValue)
        {
            return MapTurnover(@event, actionLogValue.ActionLog);
        }

        private static IEnumerable<BasketballEvent> Create(TurnoverEditedEventDto @event, RemoteDataValue e, GameValue actionLogValue)
        {
            return MapTurnover(@event, actionLogValue.ActionLog);
        }

        /// <summary>
        /// Insertion messages take their own path so that the published event records which
        /// existing event it was inserted before.
        /// </summary>
        private static IEnumerable<BasketballEvent> Create(TurnoverInsertedEventDto @event, RemoteDataValue e, GameValue actionLogValue)
        {
            return MapTurnoverInserted(@event, actionLogValue.ActionLog);
        }

        /// <summary>
        /// Offensive-foul turnovers are stored as a separate model type, so they need their own
        /// lookup and mapping.
        /// </summary>
        private static IEnumerable<BasketballEvent> Create(OffensiveFoulTurnoverRegisteredEventDto @event, RemoteDataValue e, GameValue actionLogValue)
        {
            return MapOffensiveFoulTurnover(@event, actionLogValue.ActionLog);
        }

        /// <summary>
        /// The no-steal flag lives on the turnover itself, so this message republishes the turnover
        /// with updated IsCompleted and HasStealer values.
        /// </summary>
        private static IEnumerable<BasketballEvent> Create(NoStealAssignedEventDto @event, RemoteDataValue e, GameValue actionLogValue)
        {
            return MapTurnover(@event, actionLogValue.ActionLog);
        }

        /// <summary>
        /// A steal has no feed event of its own; registering or editing one republishes its parent
        /// turnover with the stealer as a participant.
        /// </summary>
        private static IEnumerable<BasketballEvent> Create(StealRegisteredEventDto @event, RemoteDataValue e, GameValue actionLogValue)
        {
            return MapSteal(@event, actionLogValue.ActionLog);
        }

        private static IEnumerable<BasketballEvent> Create(StealEditedEventDto @event, RemoteDataValue e, GameValue actionLogValue)
        {
            return MapSteal(@event, actionLogValue.ActionLog);
        }

        private static readonly TeamIdDto[] _bothTeams = [TeamIdDto.Team1, TeamIdDto.Team2];

        private static IEnumerable<BasketballEvent> MapTurnover(GameActionEventDto @event, ActionLogValue value)
        {
            // The message carries only the action id; every attribute is read from the model
            // stored in the action log.
            var turnover = value.GetGameActionOrThrow<TurnoverModel>(@event.GameActionId);

            return MapTurnover(turnover, value);
        }

        private static IEnumerable<BasketballEvent> MapTurnoverInserted(TurnoverInsertedEventDto @event, ActionLogValue value)
        {
            var turnover = value.GetGameActionOrThrow<TurnoverModel>(@event.GameActionId);

            // The mapping is lazy, so the lookup and the insertion-target resolution run only when
            // the caller enumerates the result. MapTurnover yields a single event, so the target
            // is resolved once.
            foreach (var basketballEvent in MapTurnover(turnover, value))
            {
                var insertionTargetAction =
                        InsertionTargetResolver.ResolveSupportedInsertionTargetAction(@event, value);

                // The null-conditional leaves InsertedBeforeEventId null when no supported
                // insertion target is resolved, and the event is still yielded.
                basketballEvent.InsertedBeforeEventId =
                        insertionTargetAction?.ResolveUefId();

                yield return basketballEvent;
            }
        }

        private static IEnumerable<BasketballEvent> MapOffensiveFoulTurnover(GameActionEventDto @event, ActionLogValue value)
        {
            var turnover = value.GetGameActionOrThrow<OffensiveFoulTurnoverModel>(@event.GameActionId);

            return MapOffensiveFoulTurnover(turnover, value);
        }

        private static IEnumerable<BasketballEvent> MapSteal(GameActionEventDto @event, ActionLogValue value)
        {
            var steal = value.GetGameActionOrThrow<StealModel>(@event.GameActionId);

            // ParentId of the steal identifies the turnover it belongs to, and that turnover is
            // the action that gets published.
            var turnover = value.GetGameActionOrThrow<TurnoverModel>(steal.ParentId);

            return MapTurnover(turnover, value);
        }

        private static IEnumerable<BasketballEvent> MapSteal(StealModel steal, ActionLogValue value)
        {
            var turnover = value.GetGameActionOrThrow<TurnoverModel>(steal.ParentId);

            return MapTurnover(turnover, value);
        }

        private static IEnumerable<BasketballEvent> MapTurnover(TurnoverModel turnover, ActionLogValue value)
        {
            // The competitor is mapped once and reused, both as Competitor and as the single-entry
            // Competitors array, or as an empty array when it is null.
            var actionCompetitor = MapActionCompetitor(turnover, value);
            // NoSteal is a nullable flag that drives three attributes. For example: when NoSteal
            // is null, IsCompleted is false and HasStealer and HasTurnoverBy are both null. When
            // NoSteal is false, IsCompleted is true, HasStealer is true, and HasTurnoverBy is true
            // only if Player is set. When NoSteal is true, HasStealer is false.
            var isCompleted = IsTurnoverCompleted(turnover);

            // add `TurnoverEvent` event to the list of events

            yield return new TurnoverEvent
            {
                Id = turnover.ResolveUefId(),
                EventType = MapEventType<TurnoverEvent>(),
                StartGameClock = turnover.InGameTime.PeriodTime.Time,
                EndGameClock = turnover.InGameTime.PeriodTime.Time,
                Attributes = new TurnoverAttributes
                {
                    Type = MapTurnoverType(turnover.Subtype),
                    IsCompleted = isCompleted,

                    HasStealer = !turnover.NoSteal,

                    // HasTurnoverBy is `true` if a turnover is completed AND a `PlayerId` is provided
                    HasTurnoverBy = isCompleted ? turnover.Player is not null : null
                },
                Competitor = actionCompetitor,
                Competitors = actionCompetitor == null ? [] : [actionCompetitor],
                Participants = MapTurnoverParticipants(turnover, value),
                Period = MapPeriod(turnover.InGameTime.Period),
                Audit = MapAuditFields(turnover.Metadata)
            };
        }

        /// <summary>
        /// Unlike the plain turnover, the Id here is the model's Id turned into a string. The
        /// attributes are fixed: completed, with a turnover-by player and no stealer, because an
        /// offensive foul has no steal follow-up.
        /// </summary>
        private static IEnumerable<BasketballEvent> MapOffensiveFoulTurnover(OffensiveFoulTurnoverModel turnover, ActionLogValue value)
        {
            var actionCompetitor = MapActionCompetitor(turnover, value);

            // add `TurnoverEvent` event to the list of events

            yield return new TurnoverEvent
            {
                Id = turnover.Id.ToString(),
                EventType = MapEventType<TurnoverEvent>(),
                StartGameClock = turnover.InGameTime.PeriodTime.Time,
                EndGameClock = turnover.InGameTime.PeriodTime.Time,
                Attributes = new TurnoverAttributes
                {
                    Type = MapTurnoverType(turnover.Subtype),
                    IsCompleted = true,
                    HasTurnoverBy = true,
                    HasStealer = false
                },
                Competitor = actionCompetitor,
                Competitors = actionCompetitor == null ? [] : [actionCompetitor],
                Participants = MapTurnoverParticipants(turnover, value),
                Period = MapPeriod(turnover.InGameTime.Period),
                Audit = MapAuditFields(turnover.Metadata)
            };
        }

        /// <summary>
        /// Builds the participant list in a fixed order, turnover-by first and stealer second. A
        /// participant is skipped when MapActionParticipant returns null for it.
        /// </summary>
        private static Participant[] MapTurnoverParticipants(TurnoverModel turnover, ActionLogValue value)
        {
            var participants = new List<Participant>();

            // When no player is recorded for the turnover, no TurnoverBy participant is added,
            // which matches HasTurnoverBy being false for a completed turnover.
            if (turnover.Player is not null)
            {
                var participant = MapActionParticipant(turnover, value, ParticipantType.TurnoverBy);

                if (participant is not null)
                {
                    participants.Add(participant);
                }
            }

            // The comparison with false is needed because NoSteal is nullable. Both null (not yet
            // decided) and true (no steal) skip the stealer, so a stealer is added only when a
            // steal has been confirmed.
            if (turnover.NoSteal == false)
            {
                // The stealer participant is mapped from the turnover's Steal action, not from the
                // turnover, so it carries the stealing player's details.
                var participant = MapActionParticipant(turnover.Steal, value, ParticipantType.Stealer);

                if (participant is not null)
                {
                    participants.Add(participant);
                }
            }

            return participants.ToArray();
        }

        /// <summary>
        /// Offensive-foul turnovers can only have a turnover-by participant, because no steal is
        /// ever attached to them.
        /// </summary>
        private static Participant[] MapTurnoverParticipants(OffensiveFoulTurnoverModel turnover, ActionLogValue value)
        {
            var participants = new List<Participant>();

            if (turnover.Player is not null)
            {
                var participant = MapActionParticipant(turnover, value, ParticipantType.TurnoverBy);

                if (participant is not null)
                {
                    participants.Add(participant);
                }
            }

            return participants.ToArray();
        }

        /// <summary>
        /// Only bad-pass and lost-ball turnovers qualify for a steal; every other
        /// subtype returns false.
        /// </summary>
        private static bool IsTurnoverApplicableForSteal(TurnoverSubtype type) =>
        type switch
        {
            TurnoverSubtype.BadPass => true,
            TurnoverSubtype.LostBall => true,
            _ => false
        };

        /// <summary>
        /// Subtypes that differ only by the rule that was broken collapse into one feed type, for
        /// example OverAndBack and BackCourt both become BackCourt. None maps to null, leaving the
        /// type unset, while any subtype not listed maps to Unknown, so newly added subtypes still
        /// publish with a type.
        /// </summary>
        private static TurnoverType? MapTurnoverType(TurnoverSubtype type) =>
        type switch
        {
            TurnoverSubtype.OverAndBack or
                TurnoverSubtype.BackCourt => TurnoverType.BackCourt,
            TurnoverSubtype.Sec8 or
                TurnoverSubtype.Sec10BackCourt => TurnoverType.BackCourtTimeViolation,
            TurnoverSubtype.ShotClock or
                TurnoverSubtype.Sec24 => TurnoverType.ShotClock,
            TurnoverSubtype.OutOfBounds or
                TurnoverSubtype.PlayerOutOfBounds => TurnoverType.OutOfBounds,
            TurnoverSubtype.BallHandling or
                TurnoverSubtype.LostBall => TurnoverType.BallHandling,
            TurnoverSubtype.DoubleDribble or
                TurnoverSubtype.Dribbling => TurnoverType.DoubleDribble,
            TurnoverSubtype.BadPass => TurnoverType.BadPass,
            TurnoverSubtype.Sec5 => TurnoverType.FiveSeconds,
            TurnoverSubtype.Sec3 => TurnoverType.ThreeSeconds,
            TurnoverSubtype.LaneViolation => TurnoverType.FreeThrowLaneViolation,
            TurnoverSubtype.JumpBall => TurnoverType.JumpBall,
            TurnoverSubtype.Offensive => TurnoverType.Offensive,
            TurnoverSubtype.OffensiveGoalTending => TurnoverType.OffensiveGoalTending,
            TurnoverSubtype.Travel => TurnoverType.Travel,
            TurnoverSubtype.Other => TurnoverType.Other,
            TurnoverSubtype.None => null,
            _ => TurnoverType.Unknown
        };

        /// <summary>
        /// A turnover counts as completed once its follow-up is decided, that is once NoSteal is
        /// set either way.
        /// </summary>
        private static bool IsTurnoverCompleted(TurnoverModel turnover) => turnover.NoSteal is not null;

        #endregion
    }
}
