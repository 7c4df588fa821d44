/*
 * Turns match-status, participation and period-control event DTOs into events for the Match State
 * ingestion contracts. Each Create overload takes the incoming DTO, a RemoteDataValue that these
 * overloads never read, and a GameValue that holds the aggregated game state and action log. Each
 * overload returns zero or more outgoing events. Match start and finish events and period events
 * take their audit timestamps from actions stored in the game state. Interrupted and cancelled
 * events take them from the event's own time. Participation events fan out into one event per
 * affected team. Most overloads are iterators, so their checks and lookups run only when the
 * caller enumerates the result, not when Create is called.
 */
using System.Collections.Frozen;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Participation;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Participation;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.State;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;
using MatchState.Platform.Ingestion.Contracts.Basketball;
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;
using MatchState.Platform.Ingestion.Contracts.Basketball.Participations;
using MatchState.Platform.Ingestion.Contracts.Basketball.PeriodTransitions;
using BasketballMatchStatusChange = MatchState.Platform.Ingestion.Contracts.Basketball.MatchStatusChange;
using static QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Extensions.GameActionExtensions;

namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Translators
{
    /// <inheritdoc />
    public sealed partial class MessageTranslator : IMessageTranslator
    {
        #region Events

        // === private ===
        private static IEnumerable<BasketballMatchStatusChange.MatchStatusChangeEvent> Create(
            MatchStartedEventDto @event,
            RemoteDataValue e,
            GameValue gameValue
        )
        {
            // An event without an ActionId produces an empty sequence, so nothing is published for
            // it.
            if (!@event.ActionId.HasValue)
            {
                yield break;
            }

            // Because this is an iterator, this exception is raised on the first MoveNext, not
            // when Create returns.
            var actionModel = gameValue.GameState.MatchInfo.MatchStartAction
                              ?? throw new InvalidOperationException("Match start does not exist.");

            // The Id comes from the event's ActionId and the audit from the stored start action.
            // The clock and period come from the current game state, not from the action.
            yield return MapStatusChange(
                @event.ActionId.Value,
                gameValue.GameState,
                BasketballMatchStatusChange.MatchStatusType.InProgress,
                actionModel
            );
        }

        /// <summary>
        /// Finish, early finish, early-finish edit and completion all read the same
        /// MatchFinishAction. They differ only in the status they publish.
        /// </summary>
        private static IEnumerable<BasketballMatchStatusChange.MatchStatusChangeEvent> Create(
            MatchFinishedEventDto @event,
            RemoteDataValue e,
            GameValue gameValue
        )
        {
            if (!@event.ActionId.HasValue)
            {
                yield break;
            }

            var actionModel = gameValue.GameState.MatchInfo.MatchFinishAction
                              ?? throw new InvalidOperationException("Match finish does not exist.");

            yield return MapStatusChange(
                @event.ActionId.Value,
                gameValue.GameState,
                BasketballMatchStatusChange.MatchStatusType.Finished,
                actionModel
            );
        }

        /// <summary>
        /// An early finish is published as EarlyEnd rather than Finished.
        /// </summary>
        private static IEnumerable<BasketballMatchStatusChange.MatchStatusChangeEvent> Create(
            MatchEarlyFinishedEventDto @event,
            RemoteDataValue e,
            GameValue gameValue
        )
        {
            if (!@event.ActionId.HasValue)
            {
                yield break;
            }

            var actionModel = gameValue.GameState.MatchInfo.MatchFinishAction
                              ?? throw new InvalidOperationException("Match finish does not exist.");

            yield return MapStatusChange(
                @event.ActionId.Value,
                gameValue.GameState,
                BasketballMatchStatusChange.MatchStatusType.EarlyEnd,
                actionModel
            );
        }

        /// <summary>
        /// An edited early finish republishes EarlyEnd with the finish action's current metadata,
        /// so any edit timestamps are carried along.
        /// </summary>
        private static IEnumerable<BasketballMatchStatusChange.MatchStatusChangeEvent> Create(
            MatchEarlyFinishEditedEventDto @event,
            RemoteDataValue e,
            GameValue gameValue
        )
        {
            if (!@event.ActionId.HasValue)
            {
                yield break;
            }

            var actionModel = gameValue.GameState.MatchInfo.MatchFinishAction
                              ?? throw new InvalidOperationException("Match finish does not exist.");

            yield return MapStatusChange(
                @event.ActionId.Value,
                gameValue.GameState,
                BasketballMatchStatusChange.MatchStatusType.EarlyEnd,
                actionModel
            );
        }

        /// <summary>
        /// A completed match maps to Finished, the same status as MatchFinishedEventDto.
        /// </summary>
        private static IEnumerable<BasketballMatchStatusChange.MatchStatusChangeEvent> Create(
            MatchCompletedEventDto @event,
            RemoteDataValue e,
            GameValue gameValue
        )
        {
            if (!@event.ActionId.HasValue)
            {
                yield break;
            }

            var actionModel = gameValue.GameState.MatchInfo.MatchFinishAction
                              ?? throw new InvalidOperationException("Match finish does not exist.");

            yield return MapStatusChange(
                @event.ActionId.Value,
                gameValue.GameState,
                BasketballMatchStatusChange.MatchStatusType.Finished,
                actionModel
            );
        }

        /// <summary>
        /// Interrupted and cancelled events have no stored match action to read. They use the
        /// nullable MapStatusChange overload, which builds its audit from the event time.
        /// </summary>
        private static IEnumerable<BasketballMatchStatusChange.MatchStatusChangeEvent> Create(
            MatchInterruptedEventDto @event,
            RemoteDataValue e,
            GameValue gameValue
        )
        {
            var statusChange = MapStatusChange(
                @event,
                gameValue.GameState,
                BasketballMatchStatusChange.MatchStatusType.Interrupted
            );

            // A null result means the event had no ActionId, and the sequence is left empty.
            if (statusChange is null)
            {
                yield break;
            }

            yield return statusChange;
        }

        private static IEnumerable<BasketballMatchStatusChange.MatchStatusChangeEvent> Create(
            MatchCancelledEventDto @event,
            RemoteDataValue e,
            GameValue gameValue
        )
        {
            // Built the same way as the interrupted case, but with the Cancelled status.
            var statusChange = MapStatusChange(
                @event,
                gameValue.GameState,
                BasketballMatchStatusChange.MatchStatusType.Cancelled
            );

            if (statusChange is null)
            {
                yield break;
            }

            yield return statusChange;
        }

        /// <summary>
        /// Returns null when ActionId is missing. Otherwise the Id is the id's text, so 42 becomes
        /// "42". Start and end clock are both the current remaining time, which makes the status
        /// change instantaneous. Only CreatedUtc and ConfirmedUtc are set, both to UtcEventTime,
        /// and the other audit fields keep their defaults.
        /// </summary>
        private static BasketballMatchStatusChange.MatchStatusChangeEvent? MapStatusChange(
            MatchActionEventDto @event,
            GameStateValue value,
            BasketballMatchStatusChange.MatchStatusType status
        )
        {
            if (!@event.ActionId.HasValue)
            {
                return null;
            }

            return new BasketballMatchStatusChange.MatchStatusChangeEvent {
                Id = @event.ActionId.ToString() ?? string.Empty,
                EventType = MapEventType<BasketballMatchStatusChange.MatchStatusChangeEvent>(),
                StartGameClock = value.GameClock.RemainingTime,
                EndGameClock = value.GameClock.RemainingTime,
                Attributes = new() {
                    IsCompleted = true,
                    Status = status
                },
                Period = MapCurrentPeriod(value),
                Audit = new() {
                    CreatedUtc = @event.UtcEventTime,
                    ConfirmedUtc = @event.UtcEventTime
                }
            };
        }

        /// <summary>
        /// Used when a stored match action exists. Unlike the nullable overload, it copies all five
        /// audit timestamps from the action's metadata, so edits and deletions recorded on the
        /// action reach the published event.
        /// </summary>
        private static BasketballMatchStatusChange.MatchStatusChangeEvent MapStatusChange(
            int actionId,
            GameStateValue value,
            BasketballMatchStatusChange.MatchStatusType status,
            MatchActionModel matchAction
        ) => new() {
            Id = actionId.ToString(),
            EventType = MapEventType<BasketballMatchStatusChange.MatchStatusChangeEvent>(),
            StartGameClock = value.GameClock.RemainingTime,
            EndGameClock = value.GameClock.RemainingTime,
            Attributes = new() {
                IsCompleted = true,
                Status = status
            },
            Period = MapCurrentPeriod(value),
            Audit = new() {
                CreatedUtc = matchAction.Metadata.CreatedUtc,
                UpdatedUtc = matchAction.Metadata.UpdatedUtc,
                EditedUtc = matchAction.Metadata.EditedUtc,
                ConfirmedUtc = matchAction.Metadata.ConfirmedUtc,
                DeletedUtc = matchAction.Metadata.DeletedUtc
            }
        };

        /// <summary>
        /// Registration, edit and insertion pass _bothTeams. Player assignment and unassignment
        /// pass only the event's own TeamId, so they emit at most one event.
        /// </summary>
        private static IEnumerable<BasketballEvent> Create(
            ParticipationRegisteredEventDto @event,
            RemoteDataValue e,
            GameValue actionLogValue
        ) => MapParticipationEvent(@event, actionLogValue.ActionLog, _bothTeams);

        private static IEnumerable<BasketballEvent> Create(
            ParticipationEditedEventDto @event,
            RemoteDataValue e,
            GameValue actionLogValue
        ) => MapParticipationEvent(@event, actionLogValue.ActionLog, _bothTeams);

        private static IEnumerable<BasketballEvent> Create(
            ParticipationPlayerAssignedEventDto @event,
            RemoteDataValue e,
            GameValue actionLogValue
        ) => MapParticipationEvent(@event, actionLogValue.ActionLog, @event.TeamId);

        private static IEnumerable<BasketballEvent> Create(
            ParticipationPlayerUnassignedEventDto @event,
            RemoteDataValue e,
            GameValue actionLogValue
        ) => MapParticipationEvent(@event, actionLogValue.ActionLog, @event.TeamId);

        private static IEnumerable<BasketballEvent> Create(
            ParticipationInsertedEventDto @event,
            RemoteDataValue e,
            GameValue actionLogValue
        ) => MapParticipationEvent(@event, actionLogValue.ActionLog, _bothTeams);

        /// <summary>
        /// Map <see cref="ParticipationModel"/> events.
        /// </summary>
        /// <param name="event">Game action event DTO.</param>
        /// <param name="value">Action log value.</param>
        /// <param name="teamsIds">Team's participation to be updated and sent to Match State.</param>
        /// <returns>Returns a sequence of <see cref="ParticipationEvent"/>.</returns>
        private static IEnumerable<BasketballEvent> MapParticipationEvent(
            GameActionEventDto @event,
            ActionLogValue value,
            params TeamIdDto[] teamsIds
        )
        {
            // This method is not an iterator, so the model lookup runs as soon as Create is
            // called. Any exception from it surfaces there rather than during enumeration. The
            // per-team work that follows is deferred.
            var model = value.GetGameActionOrThrow<ParticipationModel>(@event.GameActionId);
            return MapParticipation(model, value, teamsIds);
        }

        /// <summary>
        /// Map a <see cref="ParticipationModel"/> to <see cref="ParticipationEvent"/> per team considering the players in the squad.
        /// </summary>
        /// <param name="model">Participation model.</param>
        /// <param name="value">Action log value.</param>
        /// <param name="teamsIds">Team's participation to be updated and sent to Match State.</param>
        /// <returns>Returns a sequence of <see cref="ParticipationEvent"/>.</returns>
        private static IEnumerable<BasketballEvent> MapParticipation(
            ParticipationModel model,
            ActionLogValue value,
            params TeamIdDto[] teamsIds
        )
        {
            // Emits one event per entry, in the order given. A team id listed twice yields two
            // events for that team.
            foreach (var teamId in teamsIds)
            {
                // The team is looked up during enumeration, just before its event is built.
                var team = value.GetTeam(teamId);
                var partEvent = MapParticipation(model, value, team);
                if (partEvent is not null)
                {
                    yield return partEvent;
                }
            }
        }

        /// <summary>
        /// Maps a <see cref="ParticipationModel"/> to <see cref="ParticipationEvent"/> considering the players in the squad.
        /// </summary>
        /// <param name="model">Participation model</param>
        /// <param name="value">Action log value</param>
        /// <param name="team">Team's participation to be updated and sent to Match State</param>
        /// <returns>Returns <see cref="ParticipationEvent"/></returns>
        private static ParticipationEvent MapParticipation(
            ParticipationModel model,
            ActionLogValue value,
            TeamModel team
        )
        {
            // The competitor may be null. In that case Competitors becomes an empty array instead
            // of holding a null entry.
            var competitor = MapCompetitor(team.Id, value);

            // The Id is resolved from the model together with the team id. Start and end clock
            // both use the period time recorded on the participation model. IsCompleted follows
            // the model's confirmation flag.
            return new ParticipationEvent {
                Id = model.ResolveUefId(team.Id),
                EventType = MapEventType<ParticipationEvent>(),
                StartGameClock = model.InGameTime.PeriodTime.Time,
                EndGameClock = model.InGameTime.PeriodTime.Time,
                Attributes = new() {
                    IsCompleted = model.IsConfirmed
                },
                Competitor = competitor,
                Competitors = competitor is not null
                    ? new[] { competitor }
                    : [],
                Participants = MapParticipationParticipants(model, value, team),
                Period = MapPeriod(model.InGameTime.Period),
                Audit = MapAuditFields(model.Metadata)
            };
        }

        /// <summary>
        /// Builds the participant list for one team from the model's player set for that team.
        /// </summary>
        private static Participant[] MapParticipationParticipants(
            ParticipationModel participationModel,
            ActionLogValue value,
            TeamModel team
        )
        {
            // Team1 and Team2 select the model's matching player set. Any other team id gets an
            // empty frozen set, which leads to an empty result below.
            IReadOnlySet<long>? participatingPlayersIds = team.Id switch {
                TeamIdDto.Team1 => participationModel.Team1Players,
                TeamIdDto.Team2 => participationModel.Team2Players,
                _ => FrozenSet<long>.Empty
            };

            // An empty set returns an empty array without walking the roster.
            if (participatingPlayersIds.Count == 0)
            {
                return Array.Empty<Participant>();
            }

            var participants = new List<Participant?>();
            // The roster is filtered by LiveStatsId, so the output order follows team.Players, not
            // the set. For example, with roster ids 5, 7, 9 and a set of {9, 5}, participants come
            // out for 5 and then 9. Ids in the set that are not on the roster are dropped.
            participants.AddRange(
                from player in team.Players
                where participatingPlayersIds.Contains(player.Id.LiveStatsId)
                select MapActionParticipant(
                    player,
                    value,
                    ParticipantType.Participant
                )
            );

            // Removes null results from MapActionParticipant. The trailing ! only tells the
            // compiler the array holds no nulls.
            return participants.Where(player => player is not null).ToArray()!;
        }

        /// <summary>
        /// The event's period is converted to the aggregator's period type to find its info in the
        /// game state. A setup event publishes the period's create action.
        /// </summary>
        private static IEnumerable<PeriodTransitionEvent> Create(
            PeriodSetupEventDto @event,
            RemoteDataValue e,
            GameValue gameValue
        )
        {
            if (!@event.ActionId.HasValue)
            {
                yield break;
            }

            // The lookup runs during enumeration, after the ActionId check, so events without an
            // id never touch the game state.
            var periodInfo = gameValue.GameState.GetPeriodInfo(@event.Period.ToAggregatorPeriod());
            yield return MapPeriodTransition(@event.ActionId.Value, periodInfo.PeriodCreateAction);
        }

        /// <summary>
        /// A start event publishes the period's start action, keyed by the event's ActionId.
        /// </summary>
        private static IEnumerable<PeriodTransitionEvent> Create(
            PeriodStartedEventDto @event,
            RemoteDataValue e,
            GameValue gameValue
        )
        {
            if (!@event.ActionId.HasValue)
            {
                yield break;
            }

            var periodInfo = gameValue.GameState.GetPeriodInfo(@event.Period.ToAggregatorPeriod());
            yield return MapPeriodTransition(@event.ActionId.Value, periodInfo.PeriodStartAction);
        }

        /// <summary>
        /// Finish, early finish, early-finish edit and confirmation all publish PeriodFinishAction.
        /// Only the incoming DTO type differs.
        /// </summary>
        private static IEnumerable<PeriodTransitionEvent> Create(
            PeriodFinishedEventDto @event,
            RemoteDataValue e,
            GameValue gameValue
        )
        {
            if (!@event.ActionId.HasValue)
            {
                yield break;
            }

            var periodInfo = gameValue.GameState.GetPeriodInfo(@event.Period.ToAggregatorPeriod());
            // The ! only silences the nullability warning. A null finish action is passed on to
            // MapPeriodTransition unchanged.
            var periodEvent = MapPeriodTransition(@event.ActionId.Value, periodInfo.PeriodFinishAction!);

            yield return periodEvent;
        }

        /// <summary>
        /// An early finish shares the finish action with the normal finish, so both publish the
        /// same transition data for that period.
        /// </summary>
        private static IEnumerable<PeriodTransitionEvent> Create(
            PeriodEarlyFinishedEventDto @event,
            RemoteDataValue e,
            GameValue gameValue
        )
        {
            if (!@event.ActionId.HasValue)
            {
                yield break;
            }

            var periodInfo = gameValue.GameState.GetPeriodInfo(@event.Period.ToAggregatorPeriod());
            var periodEvent = MapPeriodTransition(@event.ActionId.Value, periodInfo.PeriodFinishAction!);

            yield return periodEvent;
        }

        /// <summary>
        /// An edited early finish republishes the finish action, so the stored action's updated
        /// metadata is what goes out.
        /// </summary>
        private static IEnumerable<PeriodTransitionEvent> Create(
            PeriodEarlyFinishEditedEventDto @event,
            RemoteDataValue e,
            GameValue gameValue
        )
        {
            if (!@event.ActionId.HasValue)
            {
                yield break;
            }

            var periodInfo = gameValue.GameState.GetPeriodInfo(@event.Period.ToAggregatorPeriod());
            var periodEvent = MapPeriodTransition(@event.ActionId.Value, periodInfo.PeriodFinishAction!);

            yield return periodEvent;
        }

        /// <summary>
        /// A confirmation republishes the finish action, so the outgoing event carries whatever
        /// confirmation metadata the action now holds.
        /// </summary>
        private static IEnumerable<PeriodTransitionEvent> Create(
            PeriodConfirmedEventDto @event,
            RemoteDataValue e,
            GameValue gameValue
        )
        {
            if (!@event.ActionId.HasValue)
            {
                yield break;
            }

            var periodInfo = gameValue.GameState.GetPeriodInfo(@event.Period.ToAggregatorPeriod());
            var periodEvent = MapPeriodTransition(@event.ActionId.Value, periodInfo.PeriodFinishAction!);

            yield return periodEvent;
        }
        #endregion
    }
}
