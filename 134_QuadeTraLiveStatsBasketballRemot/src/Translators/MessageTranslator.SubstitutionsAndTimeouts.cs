/*
 * Turns substitution and timeout messages into outgoing basketball events by looking up the
 * matching models in the game's action log. For an edited substitution group, each team yields at
 * most one SubstitutionEvent. That event is an insertion, a deletion or an update, chosen from how
 * the team's current substitutions compare with the message's added and deleted counts. Timeout
 * register, edit and insert messages each resolve one TimeOutModel and produce a single
 * TimeoutEvent. Inserted substitutions and timeouts also get InsertedBeforeEventId from
 * InsertionTargetResolver. Event id, clock, period, competitor and audit fields come from the
 * first model of each group.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball;
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;
using MatchState.Platform.Ingestion.Contracts.Basketball.Substitutions;
using MatchState.Platform.Ingestion.Contracts.Basketball.Timeouts;
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Substitution;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.TimeOut;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Translators;

public sealed partial class MessageTranslator : IMessageTranslator
{
    /// <summary>
    /// Builds one candidate per team for the same group, Team1 first. A team with neither current
    /// nor deleted substitutions yields null, and those nulls are filtered out, so the sequence
    /// holds zero, one or two events.
    /// </summary>
    private static IEnumerable<BasketballEvent> Create(SubstitutionsEditedEventDto @event, RemoteDataValue e,
        GameValue actionLogValue)
    {
        var actionLog = actionLogValue.ActionLog;

        return new[]
        {
            MapEditedSubstitutions(@event.SubstitutionGroupId, TeamIdDto.Team1, @event.Team1DeletedSubstitutionIds,
                @event.Team1AddedSubstitutions.Length, actionLog, @event.UtcEventTime),
            MapEditedSubstitutions(@event.SubstitutionGroupId, TeamIdDto.Team2, @event.Team2DeletedSubstitutionIds,
                @event.Team2AddedSubstitutions.Length, actionLog, @event.UtcEventTime)
        }.Where(x => x != null);
    }

    /// <summary>
    /// Ids missing from the action log are dropped by ResolveSubstitutions, and if none remain the
    /// result is null instead of an event.
    /// </summary>
    private static SubstitutionEvent? MapAddedSubstitution(PlayerSubstitutionDto[] addedSubstitutions,
        ActionLogValue actionLog)
    {
        var substitutions = ResolveSubstitutions(addedSubstitutions, actionLog);
        return substitutions.Length == 0 ? null : MapToSubstitutionEvent(substitutions, actionLog);
    }

    /// <summary>
    /// Same id filtering as MapAddedSubstitution, but the surviving models are positioned relative
    /// to the message's anchor.
    /// </summary>
    private static SubstitutionEvent? MapInsertedSubstitution(GameActionRelativePositionDto position,
        PlayerSubstitutionDto[] insertedSubstitutions, ActionLogValue actionLog)
    {
        var substitutions = ResolveSubstitutions(insertedSubstitutions, actionLog);
        return substitutions.Length == 0 ? null : ResolveSubstitutionInsertionEvent(position, substitutions, actionLog);
    }

    /// <summary>
    /// With order After the anchor is this team's last substitution, otherwise its first. Callers
    /// must pass a non-empty array because First and Last throw on an empty one.
    /// InsertedBeforeEventId stays null when the resolver finds no supported target.
    /// </summary>
    private static SubstitutionEvent ResolveSubstitutionInsertionEvent(GameActionRelativePositionDto position,
        SubstitutionModel[] teamSubstitutions, ActionLogValue actionLog)
    {
        var result = MapToSubstitutionEvent(teamSubstitutions, actionLog);
        var targetActionId = position.Order == RelativeOrderDto.After
            ? teamSubstitutions.Last().Id
            : teamSubstitutions.First().Id;

        result.InsertedBeforeEventId = InsertionTargetResolver
            .ResolveSupportedInsertionTargetAction(position, targetActionId, actionLog)
            ?.ResolveUefId();
        return result;
    }

    /// <summary>
    /// Worked cases: if the log holds 2 substitutions for this team and group, 2 were added and 0
    /// deleted, it is an insertion. If the log holds none and 1 id was deleted, it is a deletion.
    /// Any other mix, such as 3 in the log with 1 added, is an update. The early null return
    /// guarantees substitutions is non-empty by the time the insertion branch runs.
    /// </summary>
    private static SubstitutionEvent? MapEditedSubstitutions(Guid substitutionGroupId, TeamIdDto teamId,
        int[] deletedSubstitutions, int numberOfAddedSubstitutions, ActionLogValue actionLog,
        DateTime eventUtcEventTime)
    {
        var substitutions = ResolveSubstitutions(substitutionGroupId, teamId, actionLog);

        if (substitutions.Length == 0 && deletedSubstitutions.Length == 0)
        {
            return null;
        }

        var isAllSubstitutionsAdded = substitutions.Length == numberOfAddedSubstitutions
                                      && deletedSubstitutions.Length == 0;
        var isAllSubstitutionsRemoved = substitutions.Length == 0 && deletedSubstitutions.Length != 0;

        if (isAllSubstitutionsAdded)
        {
            // The inserted block is anchored after the opponent's last substitution in the same
            // group, not at a position taken from the message.
            return ResolveSubstitutionInsertionEvent(
                GetPositionForInsertedSubstitution(substitutionGroupId, teamId, actionLog), substitutions, actionLog);
        }

        if (isAllSubstitutionsRemoved)
        {
            // No current substitution of the group remains, so the event is rebuilt from the
            // deleted ids, and its id and fields come from the first deleted substitution.
            substitutions = deletedSubstitutions.Select(actionLog.GetGameAction<SubstitutionModel>).ToArray();
            var deletedSubstitution = MapToSubstitutionEvent(substitutions, actionLog);
            // Both timestamps take the message time, overriding whatever MapAuditFields copied
            // from the model's metadata.
            deletedSubstitution.Audit.DeletedUtc = eventUtcEventTime;
            deletedSubstitution.Audit.UpdatedUtc = eventUtcEventTime;
            return deletedSubstitution;
        }

        // Disabled substitutions are left out of an edit, so the event id and participants come
        // only from enabled ones.
        var updatedSubstitution = MapToSubstitutionEvent(substitutions
                .Where(substitutionModel => !substitutionModel.IsDisabled)
                .ToArray(),
            actionLog);
        // EditedUtc marks this as an edit as opposed to a deletion; UpdatedUtc is set in both
        // branches.
        updatedSubstitution.Audit.EditedUtc = eventUtcEventTime;
        updatedSubstitution.Audit.UpdatedUtc = eventUtcEventTime;
        return updatedSubstitution;
    }

    /// <summary>
    /// Lazy iterator: for each team, in the order given, it yields one event built from that team's
    /// enabled substitutions in the group. Teams with none enabled are skipped.
    /// </summary>
    private static IEnumerable<SubstitutionEvent> MapMovedSubstitutions(Guid substitutionGroupId,
        ActionLogValue actionLog, TeamIdDto[] teams)
    {
        foreach (var team in teams)
        {
            var substitutions = ResolveSubstitutions(substitutionGroupId, team, actionLog)
                .Where(substitutionModel => !substitutionModel.IsDisabled)
                .ToArray();

            if (substitutions.Length == 0)
            {
                continue;
            }

            var result = MapToSubstitutionEvent(substitutions, actionLog);
            yield return result;
        }
    }

    /// <summary>
    /// Anchors after the opponent's last substitution in the same group, disabled ones included.
    /// The opponent must have at least one such substitution, because Last throws on an empty
    /// sequence.
    /// </summary>
    private static GameActionRelativePositionDto GetPositionForInsertedSubstitution(Guid substitutionGroupId,
        TeamIdDto teamId,
        ActionLogValue actionLog)
    {
        var opponentSubstitutionPredicate = GetOpponentSubstitutionPredicate(substitutionGroupId, teamId);
        var lastSubstitution = actionLog.GetGameActions(opponentSubstitutionPredicate, includeDisabled: true).Last();

        return new()
        {
            Order = RelativeOrderDto.After,
            GameActionId = lastSubstitution.Id
        };
    }

    private static Func<SubstitutionModel, bool> GetOpponentSubstitutionPredicate(Guid substitutionGroupId,
        TeamIdDto teamId)
    {
        var opponentTeamId = GetOpponentTeam(teamId);
        return substitutionModel =>
            substitutionModel.SubstitutionGroupId == substitutionGroupId && substitutionModel.TeamId == opponentTeamId;
    }

    /// <summary>
    /// Every field except participants is taken from the first substitution, and start and end
    /// clock are both its period time. Competitors is an empty array when no competitor can be
    /// mapped.
    /// </summary>
    private static SubstitutionEvent MapToSubstitutionEvent(SubstitutionModel[] substitutions,
        ActionLogValue actionLog)
    {
        var firstSubstitution = substitutions.First();
        Competitor? competitor = MapActionCompetitor(firstSubstitution, actionLog);

        return new SubstitutionEvent
        {
            Id = firstSubstitution.ResolveUefId(),
            EventType = MapEventType<SubstitutionEvent>(),

            StartGameClock = firstSubstitution.InGameTime.PeriodTime.Time,
            EndGameClock = firstSubstitution.InGameTime.PeriodTime.Time,

            Attributes = new() { IsCompleted = true },

            Competitor = competitor,
            Competitors = competitor == null ? [] : [competitor],

            Participants = MapSubstitutionParticipants(substitutions, actionLog),
            Period = MapPeriod(firstSubstitution.InGameTime.Period),

            Audit = MapAuditFields(firstSubstitution.Metadata)
        };
    }

    /// <summary>
    /// Participants whose mapping returns null are dropped, so the result can be shorter than the
    /// input. The type is SubstitutedOut when IsOut is set, else SubstitutedIn.
    /// </summary>
    private static Participant[] MapSubstitutionParticipants(SubstitutionModel[] substitutions, ActionLogValue value)
    {
        var participants = new List<Participant>(substitutions.Length);

        foreach (var substitution in substitutions)
        {
            var participant = MapActionParticipant(substitution, value, ResolveParticipantType(substitution));

            if (participant != null)
            {
                participants.Add(participant);
            }
        }

        return participants.ToArray();
    }

    private static ParticipantType ResolveParticipantType(SubstitutionModel substitutionModel)
    {
        return substitutionModel.IsOut ? ParticipantType.SubstitutedOut : ParticipantType.SubstitutedIn;
    }

    /// <summary>
    /// Lookups that return null, meaning ids unknown to the log, are filtered out, and input order
    /// is kept.
    /// </summary>
    private static SubstitutionModel[] ResolveSubstitutions(PlayerSubstitutionDto[] team, ActionLogValue actionLog)
    {
        return team
            .Select(dto => actionLog.GetGameAction<SubstitutionModel>(dto.SubstitutionId))
            .Where(model => model != null)
            .ToArray();
    }

    /// <summary>
    /// Keeps the log's enumeration order, which decides which substitution callers treat as first
    /// or last.
    /// </summary>
    private static SubstitutionModel[] ResolveSubstitutions(Guid substitutionGroupId, TeamIdDto teamIdDto,
        ActionLogValue actionLog)
    {
        return actionLog.GetGameActions<SubstitutionModel>()
            .Where(substitutionModel =>
                substitutionModel.SubstitutionGroupId == substitutionGroupId && substitutionModel.TeamId == teamIdDto)
            .ToArray();
    }

    /// <summary>
    /// Any value other than Team1 or Team2 maps to Unspecified, and the opponent predicate then matches
    /// only substitutions recorded with the Unspecified team.
    /// </summary>
    private static TeamIdDto GetOpponentTeam(TeamIdDto teamId) => teamId switch
    {
        TeamIdDto.Team1 => TeamIdDto.Team2,
        TeamIdDto.Team2 => TeamIdDto.Team1,
        _ => TeamIdDto.Unspecified
    };

    #region Timeouts

    /// <summary>
    /// Registered and edited timeouts share one mapping; the message supplies only the GameActionId
    /// to look up.
    /// </summary>
    private static IEnumerable<BasketballEvent> Create(TimeoutRegisteredEventDto @event, RemoteDataValue e,
        GameValue actionLogValue)
    {
        return MapTimeout(@event, actionLogValue.ActionLog);
    }

    private static IEnumerable<BasketballEvent> Create(TimeoutEditedEventDto @event, RemoteDataValue e,
        GameValue actionLogValue)
    {
        return MapTimeout(@event, actionLogValue.ActionLog);
    }

    private static IEnumerable<BasketballEvent> Create(TimeoutInsertedEventDto @event, RemoteDataValue e,
        GameValue actionLogValue)
    {
        return MapTimeoutInserted(@event, actionLogValue.ActionLog);
    }

    /// <summary>
    /// Not an iterator, so GetGameActionOrThrow runs as soon as this is called, and an unknown id
    /// throws right away.
    /// </summary>
    private static IEnumerable<BasketballEvent> MapTimeout(GameActionEventDto @event, ActionLogValue value)
    {
        var timeout = value.GetGameActionOrThrow<TimeOutModel>(@event.GameActionId);
        return MapTimeout(timeout, value);
    }

    /// <summary>
    /// An iterator, unlike MapTimeout above, so the lookup and any throw happen only when the
    /// result is enumerated. The insertion target is resolved from the message itself, once per
    /// yielded event.
    /// </summary>
    private static IEnumerable<BasketballEvent> MapTimeoutInserted(TimeoutInsertedEventDto @event, ActionLogValue value)
    {
        var timeoutModel = value.GetGameActionOrThrow<TimeOutModel>(@event.GameActionId);
        foreach (var timeoutEvent in MapTimeout(timeoutModel, value))
        {
            timeoutEvent.InsertedBeforeEventId = InsertionTargetResolver
                .ResolveSupportedInsertionTargetAction(@event, value)
                ?.ResolveUefId();
            yield return timeoutEvent;
        }
    }

    /// <summary>
    /// Yields exactly one TimeoutEvent. The timeout subtype goes into Attributes.Type, and
    /// Competitors is empty when no competitor maps.
    /// </summary>
    private static IEnumerable<TimeoutEvent> MapTimeout(TimeOutModel timeout, ActionLogValue value)
    {
        Competitor? competitor = MapActionCompetitor(timeout, value);

        var result = new TimeoutEvent
        {
            Id = timeout.ResolveUefId(),
            EventType = MapEventType<TimeoutEvent>(),

            StartGameClock = timeout.InGameTime.PeriodTime.Time,
            EndGameClock = timeout.InGameTime.PeriodTime.Time,

            Attributes = new()
            {
                Type = MapTimeoutType(timeout.Subtype),
                IsCompleted = true
            },

            Competitor = competitor,
            Competitors = competitor == null ? [] : [competitor],
            Period = MapPeriod(timeout.InGameTime.Period),
            Audit = MapAuditFields(timeout.Metadata)
        };

        yield return result;
    }

    #endregion
}
