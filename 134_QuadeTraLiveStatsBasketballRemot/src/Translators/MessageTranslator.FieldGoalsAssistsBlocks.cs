/*
 * Turns shot, assist, block, no-assist, no-rebound and substitution events from the remote feed
 * into outgoing basketball events. Every shot-related event is traced through the game's action
 * log by id, usually from a child action (assist, block) up to its parent scoring action. The
 * result is always the full ShotEvent for that parent, so consumers get the whole current state of
 * the shot each time, not just the part that changed. Free throws found this way go to
 * MapFreeThrow, and substitution events produce at most one event per team.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.DataContracts;
using Microsoft.Extensions.Logging;
using ShotQualifier = MatchState.Platform.Ingestion.Contracts.Basketball.Shots.ShotQualifier;
using ShotType = MatchState.Platform.Ingestion.Contracts.Basketball.Shots.ShotType;

namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Translators
{
    public sealed partial class MessageTranslator
        : IMessageTranslator
    {
        /// <summary>
        /// A no-assist assignment changes the shot's assist state, so the whole scoring action is
        /// mapped again. Here the event's GameActionId is used directly as the scoring action's id,
        /// not as a child action's id.
        /// </summary>
        private IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent> Create(
            NoAssistAssignedEventDto @event,
            RemoteDataValue value,
            GameValue actionLogValue) => MapNoAssist(@event, value, actionLogValue);

        /// <summary>
        /// Works like the no-assist case: GameActionId names the scoring action itself, and the
        /// whole shot (or free throw) is mapped again so its rebound decision is sent.
        /// </summary>
        private IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent> Create(
            NoReboundAssignedEventDto @event,
            RemoteDataValue value,
            GameValue actionLogValue) => MapNoRebound(@event, value, actionLogValue);

        /// <summary>
        /// Both registered and edited blocks are sent as the blocked field goal's ShotEvent. Only
        /// the action log is used to find it.
        /// </summary>
        private static IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent> Create(
            BlockRegisteredEventDto @event,
            in RemoteDataValue e,
            in GameValue actionLogValue) => MapBlock(@event, actionLogValue.ActionLog);

        private static IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent> Create(
            BlockEditedEventDto @event,
            in RemoteDataValue e,
            in GameValue actionLogValue) => MapBlock(@event, actionLogValue.ActionLog);

        /// <summary>
        /// The event's GameActionId has to name a FieldGoalModel in the action log. The lookup is
        /// by id and typed, and the result is the one ShotEvent from the model overload.
        /// </summary>
        private static IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent> MapFieldGoal(
            GameActionEventDto @event,
            ActionLogValue value)
            => MapFieldGoal(value.GetGameActionOrThrow<FieldGoalModel>(@event.GameActionId), value);

        private static IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent> MapFieldGoalInserted(
            FieldGoalInsertedEventDto @event,
            ActionLogValue value)
        {
            // The model overload yields a single ShotEvent, so this loop body runs once per field
            // goal.
            foreach (var item in MapFieldGoal(value.GetGameActionOrThrow<FieldGoalModel>(@event.GameActionId), value))
            {
                // This is resolved only when the sequence is enumerated. A null target leaves
                // InsertedBeforeEventId null, so the shot is published with no insertion point.
                var insertedBeforeAction = InsertionTargetResolver.ResolveSupportedInsertionTargetAction(@event, value);

                item.InsertedBeforeEventId = insertedBeforeAction?.ResolveUefId();

                yield return item;
            }
        }

        private IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent> MapAssist(
            GameActionEventDto @event,
            RemoteDataValue value,
            GameValue gameValue)
        {
            // The assist's own data is not published. Its ParentId leads to the scoring action,
            // which can be a field goal or a free throw.
            var assist = gameValue.ActionLog.GetGameActionOrThrow<AssistModel>(@event.GameActionId);

            return MapScoringAction(assist.ParentId, value, gameValue);
        }

        /// <summary>
        /// Overload for callers that already hold the assist model, so the assist id lookup is
        /// skipped and its ParentId is used directly.
        /// </summary>
        private IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent>
            MapAssist(
                ChildGameAction assist,
                RemoteDataValue value,
                GameValue gameValue) => MapScoringAction(assist.ParentId, value, gameValue);

        private IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent>
            MapNoAssist(
                NoAssistAssignedEventDto @event,
                RemoteDataValue value,
                GameValue gameValue) => MapScoringAction(@event.GameActionId, value, gameValue);

        private IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent>
            MapNoRebound(
                NoReboundAssignedEventDto @event,
                RemoteDataValue value,
                GameValue gameValue) => MapScoringAction(@event.GameActionId, value, gameValue);

        private IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent> MapScoringAction(
            int scoringActionId,
            RemoteDataValue value,
            GameValue gameValue)
        {
            // The lookup asks for the ScoringActionModel base type, and the switch below then
            // picks the concrete kind.
            var action = gameValue.ActionLog.GetGameActionOrThrow<ScoringActionModel>(scoringActionId);

            // Example: id 42 resolving to a FreeThrowModel goes to MapFreeThrow with the full
            // request value. Any scoring model that is neither a field goal nor a free throw
            // yields an empty sequence, so nothing is published.
            return action switch
            {
                FieldGoalModel fieldGoalModel => MapFieldGoal(fieldGoalModel, gameValue.ActionLog),
                FreeThrowModel freeThrow => MapFreeThrow(freeThrow, value, gameValue),
                _ => []
            };
        }

        private static IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent> MapBlock(
            GameActionEventDto @event,
            ActionLogValue value)
        {
            // A block's ParentId has to be a field goal. Unlike assists, blocks are never sent to
            // the free-throw path.
            var blockAction = value.GetGameActionOrThrow<BlockModel>(@event.GameActionId);

            return MapFieldGoal(
                value.GetGameActionOrThrow<FieldGoalModel>(blockAction.ParentId),
                value);
        }

        private static IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent> MapBlock(
            BlockModel block,
            ActionLogValue value)
        {
            // Same mapping as the event-based overload, for callers that already hold the block
            // model.
            return MapFieldGoal(
                value.GetGameActionOrThrow<FieldGoalModel>(block.ParentId),
                value);
        }


        private static IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent> MapFieldGoal(
            FieldGoalModel fieldGoal,
            ActionLogValue value)
        {
            // This method is an iterator, so these lookups and the whole mapping run only when the
            // caller enumerates the result.
            var competitor = MapActionCompetitor(fieldGoal, value);
            var participants = MapParticipants(fieldGoal, value);
            
            // Start and end game clock are both set to the shot's single period time. HasAssister
            // and HasBlocker are three-state: a null No* flag stays null (not decided yet), and
            // false becomes true. Competitors is empty when no competitor was found, otherwise it
            // holds that one competitor.
            yield return new MatchState.Platform.Ingestion.Contracts.Basketball.Shots.ShotEvent()
            {
                Id = fieldGoal.ResolveUefId(),
                EventType = MapEventType<MatchState.Platform.Ingestion.Contracts.Basketball.Shots.ShotEvent>(),
                StartGameClock = fieldGoal.InGameTime.PeriodTime.Time,
                EndGameClock = fieldGoal.InGameTime.PeriodTime.Time,
                Attributes = new MatchState.Platform.Ingestion.Contracts.Basketball.Shots.ShotAttributes()
                {
                    Points = fieldGoal.Points,
                    Type = MapShotType(fieldGoal.Subtype),
                    IsSuccessful = fieldGoal.Succeeded,
                    IsCompleted = MapIsCompleted(fieldGoal),
                    HasAssister = fieldGoal.NoAssist is null ? null : !fieldGoal.NoAssist,
                    HasBlocker = fieldGoal.NoBlock is null ? null : !fieldGoal.NoBlock,
                    Qualifiers = MapQualifiers(fieldGoal)
                },
                Competitor = competitor,
                Competitors = competitor is null
                    ? []
                    : [competitor],
                Participants = participants,
                Period = MapPeriod(fieldGoal.InGameTime.Period),
                Audit = MapAuditFields(fieldGoal.Metadata)
            };
        }

        /// <summary>
        /// Qualifiers are added in a fixed order. Example: a fast-break shot in the paint with
        /// NoBlock true gives [FastBreak, PointsInThePaint].
        /// </summary>
        private static ShotQualifier[] MapQualifiers(FieldGoalModel fieldGoal)
        {
            var qualifiers = new List<ShotQualifier>();

            // SecondChancePoints is nullable, so only an explicit true adds the qualifier. Null
            // counts as no.
            if (fieldGoal.SecondChancePoints is true)
            {
                qualifiers.Add(ShotQualifier.SecondChance);
            }

            if (fieldGoal.IsFastBreak)
            {
                qualifiers.Add(ShotQualifier.FastBreak);
            }

            // The pattern match treats a null PointsFromTurnover like false.
            if (fieldGoal.PointsFromTurnover is bool pointsFromTurnover && pointsFromTurnover)
            {
                qualifiers.Add(ShotQualifier.FromTurnover);
            }

            if (fieldGoal.FieldLocation.Area == CourtAreaDto.InThePaint)
            {
                qualifiers.Add(ShotQualifier.PointsInThePaint);
            }

            // Only an explicit false adds Blocked. A null NoBlock (block not decided yet) adds
            // nothing. This check does not look at Succeeded.
            if (fieldGoal.NoBlock == false)
            {
                qualifiers.Add(ShotQualifier.Blocked);
            }

            return qualifiers.ToArray();
        }

        private static MatchState.Platform.Ingestion.Contracts.Basketball.Common.Participant[] MapParticipants(
            FieldGoalModel fieldGoal,
            ActionLogValue value)
        {
            // At most three participants are produced, in the order shooter, assister, blocker.
            // Entries the mapping cannot resolve are left out, not added as null.
            var participants = new List<MatchState.Platform.Ingestion.Contracts.Basketball.Common.Participant>();

            if (fieldGoal.Player is not null)
            {
                // in case of missed shot with withdrawn 
                // corresponding record may be null 
                var item = MapActionParticipant(
                    fieldGoal,
                    value,
                    MatchState.Platform.Ingestion.Contracts.Basketball.Common.ParticipantType.Shooter);

                if (item is not null)
                {
                    participants.Add(item);
                }
            }

            // An assister is listed only on a made shot whose NoAssist is explicitly false. On a
            // miss, any assist data left over is ignored.
            if (fieldGoal.NoAssist is false && fieldGoal.Succeeded)
            {
                // in case of missed shot with withdrawn 
                // corresponding record may be null 
                var item = MapActionParticipant(
                    fieldGoal.Assist,
                    value,
                    MatchState.Platform.Ingestion.Contracts.Basketball.Common.ParticipantType.Assister);

                if (item is not null)
                {
                    participants.Add(item);
                }
            }

            // A blocker is listed only on a missed shot with NoBlock explicitly false. A made shot
            // can still carry the Blocked qualifier from MapQualifiers but gets no Blocker
            // participant.
            if (fieldGoal.NoBlock is false && fieldGoal.Succeeded is false)
            {
                // in case of scored shot with withdrawn 
                // corresponding record may be null 
                var item = MapActionParticipant(
                    fieldGoal.Block,
                    value,
                    MatchState.Platform.Ingestion.Contracts.Basketball.Common.ParticipantType.Blocker);

                if (item is not null)
                {
                    participants.Add(item);
                }
            }

            return participants.ToArray();
        }

        /// <summary>
        /// A shot counts as completed once its follow-up decision has been recorded. A made shot
        /// needs the assist decision, and a missed shot needs either the block or the rebound
        /// decision. Example: a miss with NoBlock null and NoRebound true is completed. A make with
        /// NoAssist null is not.
        /// </summary>
        private static bool MapIsCompleted(FieldGoalModel fieldGoal)
        {
            var completedOnScored =
                fieldGoal.Succeeded == true &&
                fieldGoal.NoAssist is not null;

            var completedOnMissed =
                fieldGoal.Succeeded == false
                && (fieldGoal.NoBlock is not null || fieldGoal.NoRebound is not null);

            return completedOnScored || completedOnMissed;
        }


        /// <summary>
        /// None maps to null (no shot type sent), while any subtype not listed falls back to
        /// Unknown. FadeAway and FadeAwayJumpShot both give Fadeaway.
        /// </summary>
        private static ShotType? MapShotType(FieldGoalSubtype type)
        {
            switch (type)
            {
                case FieldGoalSubtype.None:
                    return null;

                case FieldGoalSubtype.Dunk:
                    return ShotType.Dunk;

                case FieldGoalSubtype.Layup:
                    return ShotType.Layup;

                case FieldGoalSubtype.JumpShot:
                    return ShotType.JumpShot;

                case FieldGoalSubtype.AlleyOop:
                    return ShotType.AlleyOop;

                case FieldGoalSubtype.FadeAway:
                    return ShotType.Fadeaway;

                case FieldGoalSubtype.FadeAwayJumpShot:
                    return ShotType.Fadeaway;

                case FieldGoalSubtype.FloatingJumpShot:
                    return ShotType.FloatingJumpShot;

                case FieldGoalSubtype.TurnaroundJumpShot:
                    return ShotType.TurnaroundJumpShot;

                case FieldGoalSubtype.StepBackJumpShot:
                    return ShotType.StepbackJumpShot;

                case FieldGoalSubtype.PullUpJumpShot:
                    return ShotType.PullupJumpShot;

                case FieldGoalSubtype.HookShot:
                    return ShotType.HookShot;

                case FieldGoalSubtype.DrivingLayup:
                    return ShotType.DrivingLayup;

                case FieldGoalSubtype.WrongBasket:
                    return ShotType.WrongBasket;

                case FieldGoalSubtype.ReverseLayup:
                    return ShotType.ReverseLayup;

                case FieldGoalSubtype.EuroStep:
                    return ShotType.EuroStep;

                case FieldGoalSubtype.AlleyOopDunk:
                    return ShotType.AlleyOopDunk;

                case FieldGoalSubtype.TipInDunk:
                    return ShotType.TipInDunk;

                case FieldGoalSubtype.TipInLayup:
                    return ShotType.TipInLayup;

                // Any value not listed above falls to Unknown, including numeric values with no
                // defined enum name. Only None gives null.
                default:
                    return MatchState.Platform.Ingestion.Contracts.Basketball.Shots.ShotType.Unknown;
            }
        }
        
        /// <summary>
        /// Each team's substitutions are mapped separately, Team1 first, and null results are
        /// dropped. So a registration yields zero, one or two SubstitutionEvents.
        /// </summary>
        private static IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent> Create(
            SubstitutionsRegisteredEventDto @event,
            in RemoteDataValue e,
            in GameValue actionLogValue)
            => new MatchState.Platform.Ingestion.Contracts.Basketball.Substitutions.SubstitutionEvent?[]
                {
                    MapAddedSubstitution(@event.Team1PlayerSubstitutions,actionLogValue.ActionLog),
                    MapAddedSubstitution(@event.Team2PlayerSubstitutions, actionLogValue.ActionLog)
                }
                .Where(x => x is not null);

        /// <summary>
        /// The event's one Position is passed to both teams' mappings, so both inserted
        /// substitutions are placed at the same point. Null results are filtered out as in the
        /// registered case.
        /// </summary>
        private static IEnumerable<MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent> Create(
            SubstitutionsInsertedEventDto @event,
            in RemoteDataValue e,
            in GameValue actionLogValue)
            => new MatchState.Platform.Ingestion.Contracts.Basketball.Substitutions.SubstitutionEvent?[]
                {
                    MapInsertedSubstitution(@event.Position, @event.Team1PlayerSubstitutions,
                        actionLogValue.ActionLog),
                    MapInsertedSubstitution(@event.Position, @event.Team2PlayerSubstitutions,
                        actionLogValue.ActionLog)
                }
                .Where(x => x is not null);
    }
}
