/*
 * Translates incoming game-action DTOs into outgoing BasketballEvent records: period deletions,
 * possession and possession-arrow changes, rebounds, score reliability, field goals and assists.
 * Each Create overload takes the DTO, a RemoteDataValue and a GameValue, and returns a sequence of
 * events. Period deletions look up the stored period action in the game state and rebuild its
 * transition through MapPeriodTransition. Rebounds read the ReboundModel from the action log, may
 * first emit the parent field goal, and are built by MapRebound. Most overloads are iterators, so
 * their lookups and throws run only when the caller enumerates the result, not when Create is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.State;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;
using QuadeTra.LiveStats.RemoteData.Publisher;
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;
using MatchState.Platform.Ingestion.Contracts.Basketball.Fouls;
using MatchState.Platform.Ingestion.Contracts.Basketball.PeriodTransitions;
using MatchState.Platform.Ingestion.Contracts.Basketball.PossessionArrowChanges;
using MatchState.Platform.Ingestion.Contracts.Basketball.PossessionChanges;
using MatchState.Platform.Ingestion.Contracts.Basketball.Reliability;
using MatchState.Platform.Ingestion.Contracts.Basketball.Rebounds;
using ActionBase = QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using BasketballEvent = MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent;
using Period = MatchState.Platform.Ingestion.Contracts.Basketball.Common.Period;
using PeriodTransitionEvent = MatchState.Platform.Ingestion.Contracts.Basketball.PeriodTransitions.PeriodTransitionEvent;

namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Translators
{
    public sealed partial class MessageTranslator : IMessageTranslator
    {
        /// <summary>
        /// Handles a deleted period setup. The output Id is the delete event's GameActionId, while
        /// the clock, period and audit values all come from the stored PeriodCreateAction. Because
        /// this is an iterator, the InvalidOperationException surfaces on first enumeration rather
        /// than at the call.
        /// </summary>
        private static IEnumerable<PeriodTransitionEvent> Create(PeriodSetupDeletedEventDto @event,
                                                                 RemoteDataValue e,
                                                                 GameValue gameValue)
        {
            // Setup deletion uses GetDeletedPeriodInfo, whereas the start and finish deletions
            // below use GetPeriodInfo.
            var periodInfo = gameValue.GameState.GetDeletedPeriodInfo(@event.Period.ToAggregatorPeriod());
            // The null-conditional check throws both when no period info is found and when the
            // info has no create action.
            if (periodInfo?.PeriodCreateAction == null)
                throw new InvalidOperationException("Period setup does not exist.");
            yield return MapPeriodTransition(@event.GameActionId, periodInfo.PeriodCreateAction);
        }

        /// <summary>
        /// Same pattern as the setup deletion, but it reads the live period info and its
        /// PeriodStartAction.
        /// </summary>
        private static IEnumerable<PeriodTransitionEvent> Create(PeriodStartDeletedEventDto @event,
                                                                 RemoteDataValue e,
                                                                 GameValue gameValue)
        {
            var periodInfo = gameValue.GameState.GetPeriodInfo(@event.Period.ToAggregatorPeriod());
            if (periodInfo?.PeriodStartAction == null)
                throw new InvalidOperationException("Period start does not exist.");
            yield return MapPeriodTransition(@event.GameActionId, periodInfo.PeriodStartAction);
        }

        /// <summary>
        /// Same pattern again, using the live period info's PeriodFinishAction.
        /// </summary>
        private static IEnumerable<PeriodTransitionEvent> Create(PeriodFinishDeletedEventDto @event,
                                                                 RemoteDataValue e,
                                                                 GameValue gameValue)
        {
            var periodInfo = gameValue.GameState.GetPeriodInfo(@event.Period.ToAggregatorPeriod());
            if (periodInfo?.PeriodFinishAction == null)
                throw new InvalidOperationException("Period finish does not exist.");
            yield return MapPeriodTransition(@event.GameActionId, periodInfo.PeriodFinishAction);
        }

        /// <summary>
        /// Builds a transition event that reflects a single moment, since the start and end clocks
        /// both take the action's PeriodTime.Time. IsCompleted is true for every status except
        /// InProgress. For example, a finished period gives true and a running one gives false. The
        /// period counts as Overtime only when IsOvertime is set; otherwise it is Regular. Audit
        /// timestamps are copied one by one from the action's metadata, and InsertedUtc is left
        /// unset.
        /// </summary>
        private static PeriodTransitionEvent MapPeriodTransition(int eventPeriodActionId, PeriodActionModel periodAction)
        {
            return new PeriodTransitionEvent
                   {
                       Id = eventPeriodActionId.ToString(),
                       EventType = MapEventType<PeriodTransitionEvent>(),
                       StartGameClock = periodAction.PeriodTime.Time,
                       EndGameClock = periodAction.PeriodTime.Time,
                       Participants = [],
                       Attributes = new PeriodTransitionAttributes
                                    {
                                        IsCompleted = periodAction.PeriodStatus != Aggregators.Common.PeriodStatus.InProgress
                                    },
                       Period = new Period
                                {
                                    Status = MapPeriodStatus(periodAction.PeriodStatus),
                                    Number = periodAction.PeriodTime.Period.Number,
                                    Type = periodAction.PeriodTime.Period.IsOvertime
                                               ? PeriodType.Overtime
                                               : PeriodType.Regular
                                },
                       Audit = new AuditFields
                               {
                                   CreatedUtc = periodAction.Metadata.CreatedUtc,
                                   UpdatedUtc = periodAction.Metadata.UpdatedUtc,
                                   EditedUtc = periodAction.Metadata.EditedUtc,
                                   ConfirmedUtc = periodAction.Metadata.ConfirmedUtc,
                                   DeletedUtc = periodAction.Metadata.DeletedUtc
                               }
                   };
        }

        /// <summary>
        /// Emits one arrow-change event per call. Its Id is a fresh Guid, so translating the same
        /// DTO twice gives two different ids. When MapCompetitor returns null, Competitor stays
        /// null and Competitors is empty; otherwise Competitors holds exactly that one competitor.
        /// </summary>
        private static IEnumerable<BasketballEvent> Create(PossessionArrowChangedEventDto @event,
                                                           RemoteDataValue e,
                                                           GameValue value)
        {
            var competitor = MapCompetitor(@event.PossessionArrow, value.ActionLog);
            yield return new PossessionArrowChangeEvent
                         {
                             Id = Guid.NewGuid().ToString(),
                             EventType = MapEventType<PossessionArrowChangeEvent>(),
                             StartGameClock = @event.GameTime,
                             EndGameClock = @event.GameTime,
                             Attributes = new PossessionArrowChangeAttributes
                                          {
                                              IsCompleted = true
                                          },
                             Competitor = competitor,
                             Competitors = competitor == null
                                               ? []
                                               : [competitor],
                             Period = MapCurrentPeriod(value.GameState),
                             Audit = MapAuditFields(Metadata.FromRegisteredEvent(@event))
                         };
        }

        /// <summary>
        /// Mirrors the arrow-change mapping, but uses BallPossession as its source and also sets
        /// Participants to an empty array.
        /// </summary>
        private static IEnumerable<BasketballEvent> Create(BallPossessionChangedEventDto @event,
                                                           RemoteDataValue e,
                                                           GameValue value)
        {
            var competitor = MapCompetitor(@event.BallPossession, value.ActionLog);

            yield return new PossessionChangeEvent
                         {
                             Id = Guid.NewGuid().ToString(),
                             EventType = MapEventType<PossessionChangeEvent>(),
                             StartGameClock = @event.GameTime,
                             EndGameClock = @event.GameTime,
                             Attributes = new PossessionChangeAttributes
                                          {
                                              IsCompleted = true
                                          },
                             Competitor = competitor,
                             Competitors = competitor == null
                                               ? []
                                               : [competitor],
                             Participants = [],
                             Period = MapCurrentPeriod(value.GameState),
                             Audit = MapAuditFields(Metadata.FromRegisteredEvent(@event))
                         };
        }

        /// <summary>
        /// Looks up the rebound by the event's GameActionId. It then fetches the rebound's parent
        /// as a ScoringActionModel and narrows it with "as". A parent that is not a FieldGoalModel,
        /// such as a free throw, gives null, and nothing is prepended.
        /// </summary>
        private static IEnumerable<BasketballEvent> Create(ReboundRegisteredEventDto @event,
                                                           RemoteDataValue e,
                                                           GameValue actionLogValue)
        {
            var rebound = actionLogValue.ActionLog.GetGameActionOrThrow<ReboundModel>(@event.GameActionId);
            var fgModel  = actionLogValue.ActionLog.GetGameActionOrThrow<ScoringActionModel>(rebound.ParentId) as FieldGoalModel;
            var prepended = fgModel != null
                                ? MapFieldGoal(fgModel, actionLogValue.ActionLog)
                                : [];
            // Field-goal events are yielded before the rebound, so consumers receive the shot
            // ahead of the rebound that refers to it.
            foreach (var v in prepended)
            {
                yield return v;
            }

            foreach (var reboundEvent in MapRebound(rebound, actionLogValue.ActionLog))
            {
                // The insertion target is resolved inside the loop, once per yielded rebound
                // event. MapRebound yields exactly one event, so this runs once.
                var targetAction = InsertionTargetResolver.SeekSupportedInsertionTargetAction(rebound, actionLogValue.ActionLog);
                
                // When no supported target is found, InsertedBeforeEventId stays null.
                reboundEvent.InsertedBeforeEventId = targetAction?.ResolveUefId();
                // InsertedUtc is taken from the metadata of the action just before this one in the
                // log, not from the rebound's own metadata. It is null when there is no previous
                // action.
                reboundEvent.Audit.InsertedUtc = actionLogValue.ActionLog.GetPreviousGameAction(@event.GameActionId)?.Metadata.InsertedUtc;

                yield return reboundEvent;
            }
        }

        /// <summary>
        /// Edits skip both the field-goal prepend and the insertion fields. This method is not an
        /// iterator, so the rebound lookup runs as soon as Create is called, even though
        /// MapRebound's own body runs only on enumeration.
        /// </summary>
        private static IEnumerable<BasketballEvent> Create(ReboundEditedEventDto @event,
                                                           RemoteDataValue e,
                                                           GameValue actionLogValue)
        {
            return MapRebound(actionLogValue.ActionLog.GetGameActionOrThrow<ReboundModel>(@event.GameActionId),
                              actionLogValue.ActionLog);
        }

        /// <summary>
        /// Yields exactly one ReboundEvent. Its Id comes from ResolveUefId, the same resolver used
        /// for InsertedBeforeEventId, so the two id schemes line up. HasRebounder is true only when
        /// the rebound has a player, which means team rebounds report false.
        /// </summary>
        private static IEnumerable<ReboundEvent> MapRebound(ReboundModel rebound,
                                                            ActionLogValue value)
        {
            var competitor = MapActionCompetitor(rebound, value);
            var uefReb = new ReboundEvent
                         {
                             Id = rebound.ResolveUefId(),
                             EventType = MapEventType<ReboundEvent>(),
                             StartGameClock = rebound.InGameTime.PeriodTime.Time,
                             EndGameClock = rebound.InGameTime.PeriodTime.Time,
                             Attributes = new ReboundAttributes
                                          {
                                              IsCompleted = true,
                                              Type = MapReboundType(rebound),
                                              HasRebounder = rebound.Player != null
                                          },
                             Competitor = competitor,
                             Competitors = competitor == null
                                               ? []
                                               : [competitor],
                             Participants = MapReboundParticipants(rebound, value),
                             Period = MapPeriod(rebound.InGameTime.Period),
                             Audit = MapAuditFields(rebound.Metadata)
                         };

            // Links the rebound to its shot. A free-throw shot fills FreeThrowId and a field-goal
            // shot fills ShotId. Any other action type leaves both unset.
            if (rebound.Shot.ActionType == ActionType.FreeThrow)
            {
                uefReb.Attributes.FreeThrowId = rebound.Shot.Id.ToString();
            }
            else if (rebound.Shot.ActionType == ActionType.FieldGoal)
            {
                uefReb.Attributes.ShotId = rebound.Shot.Id.ToString();
            }

            yield return uefReb;
        }

        /// <summary>
        /// Returns at most one participant, the rebounder. The array is empty for team rebounds (no
        /// player) and also when MapActionParticipant returns null.
        /// </summary>
        private static Participant[] MapReboundParticipants(ReboundModel rebound,
                                                            ActionLogValue value)
        {
            var participants = new List<Participant>();

            if (rebound.Player != null)
            {
                var player = MapActionParticipant(rebound,
                                                  value,
                                                  ParticipantType.Rebounder);
                if (player != null)
                {
                    participants.Add(player);
                }
            }

            return participants.ToArray();
        }

        /// <summary>
        /// The four patterns cover every combination of the two flags. Defensive and dead-ball
        /// together map to DefensiveDeadBall, and offensive and dead-ball together map to OffensiveDeadBall.
        /// </summary>
        private static ReboundType MapReboundType(ReboundModel rebound)
        {
            // The property patterns cover all four combinations of the two booleans. For example,
            // IsDefensive true with IsDeadBall false gives Defensive.
            return rebound switch
                   {
                       { IsDefensive: true, IsDeadBall: false } => ReboundType.Defensive,
                       { IsDefensive: true, IsDeadBall: true } => ReboundType.DefensiveDeadBall,
                       { IsDefensive: false, IsDeadBall: true } => ReboundType.OffensiveDeadBall,
                       { IsDefensive: false, IsDeadBall: false } => ReboundType.Offensive
                   };
        }

        /// <summary>
        /// Emits a reliability event about the score. Its clock is the game's current remaining
        /// time at translation, not a time carried by the DTO. IsReliable is true only for
        /// ScoreStatusDto.Reliable, and any other status gives false. Reasons and Reason both carry
        /// the same ScoreReliabilityReason value.
        /// </summary>
        private static IEnumerable<BasketballEvent> Create(ScoreStatusChangedEventDto @event,
                                                           RemoteDataValue e,
                                                           GameValue actionLogValue)
        {
            yield return new ReliabilityEvent
                         {
                             Id = Guid.NewGuid().ToString(),
                             EventType = MapEventType<ReliabilityEvent>(),
                             StartGameClock = actionLogValue.GameState.GameClock.RemainingTime,
                             EndGameClock = actionLogValue.GameState.GameClock.RemainingTime,
                             Attributes = new ReliabilityAttributes
                                          {
                                              IsReliable = @event.Status == ScoreStatusDto.Reliable,
                                              Reasons = new[] { ScoreReliabilityReason },
                                              Reason = ScoreReliabilityReason,
                                              IsCompleted = true
                                          },
                             Competitors = [],
                             Participants = [],
                             Period = MapCurrentPeriod(actionLogValue.GameState),
                             Audit = MapAuditFields(Metadata.FromRegisteredEvent(@event))
                         };
        }

        /// <summary>
        /// The registered, allocated, team-updated, shot-type-assigned and edited field-goal
        /// overloads all forward to MapFieldGoal with the action log. None of them uses the
        /// RemoteDataValue.
        /// </summary>
        private static IEnumerable<BasketballEvent> Create(FieldGoalRegisteredEventDto @event,
                                                           RemoteDataValue e,
                                                           GameValue actionLogValue)
        {
            return MapFieldGoal(@event, actionLogValue.ActionLog);
        }

        private static IEnumerable<BasketballEvent> Create(FieldGoalAllocatedToPlayerEventDto @event,
                                                           RemoteDataValue e,
                                                           GameValue actionLogValue)
        {
            return MapFieldGoal(@event, actionLogValue.ActionLog);
        }

        private static IEnumerable<BasketballEvent> Create(FieldGoalTeamUpdatedEventDto @event,
                                                           RemoteDataValue e,
                                                           GameValue actionLogValue)
        {
            return MapFieldGoal(@event, actionLogValue.ActionLog);
        }

        private static IEnumerable<BasketballEvent> Create(FieldGoalShotTypeAssignedEventDto @event,
                                                           RemoteDataValue e,
                                                           GameValue actionLogValue)
        {
            return MapFieldGoal(@event, actionLogValue.ActionLog);
        }

        private static IEnumerable<BasketballEvent> Create(FieldGoalEditedEventDto @event,
                                                           RemoteDataValue e,
                                                           GameValue actionLogValue)
        {
            return MapFieldGoal(@event, actionLogValue.ActionLog);
        }

        /// <summary>
        /// Inserted field goals go through MapFieldGoalInserted instead of MapFieldGoal.
        /// </summary>
        private static IEnumerable<BasketballEvent> Create(FieldGoalInsertedEventDto @event,
                                                           RemoteDataValue e,
                                                           GameValue actionLogValue)
        {
            return MapFieldGoalInserted(@event, actionLogValue.ActionLog);
        }

        /// <summary>
        /// The assist overloads are instance methods, unlike the static ones above. They pass the
        /// RemoteDataValue on to MapAssist together with the GameValue.
        /// </summary>
        private IEnumerable<BasketballEvent> Create(AssistRegisteredEventDto @event,
                                                    RemoteDataValue value,
                                                    GameValue actionLogValue)
        {
            return MapAssist(@event, value, actionLogValue);
        }

        /// <summary>
        /// Edited assists use the same MapAssist path as registered ones, so both produce events in
        /// the same shape.
        /// </summary>
        private IEnumerable<BasketballEvent> Create(AssistEditedEventDto @event,
                                                    RemoteDataValue value,
                                                    GameValue actionLogValue)
        {
            return MapAssist(@event, value, actionLogValue);
        }
    }
}
