/*
 * Keeps one ejection event per player in step with that player's fouls. The three-argument
 * MapEjection gathers the player's enabled fouls from the action log and converts them to Foul
 * records. It asks the foul tracker for an ejection reason and compares that with the ejection
 * stored in the RemoteDataValue under the player's LiveStats id, then creates, updates or deletes
 * that entry. The seven-argument MapEjection builds the event itself, using the smaller helpers to
 * fill in type, participant role, competitor, participant, period and audit fields. AreEqual
 * decides whether a rebuilt event differs enough to be published.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Core;
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;
using MatchState.Platform.Ingestion.Contracts.Basketball.Ejections;

namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Translators;

public sealed partial class MessageTranslator : IMessageTranslator
{
    /// <summary>
    /// Returns null when the player is missing or has no team (TeamId null or 0). Otherwise each id
    /// falls back to an empty string when the player or team lacks a QuadeTra or stats engine id.
    /// </summary>
    private static Participant? MapActionParticipant(
        PlayerModel? player,
        ActionLogValue value,
        ParticipantType participantType)
    {
        if (player?.TeamId is null or 0)
        {
            return null;
        }

        var team = value.GetTeam(player.TeamId);

        return new Participant
        {
            Id = player.Id.QuadeTraId?.ToString() ?? string.Empty,
            CompetitorId = team.TeamId?.QuadeTraId?.ToString() ?? string.Empty,
            Type = participantType,
            ExternalIds = new Dictionary<string, string>
            {
                {
                    "statsEngineId",
                    player.Id.StatsEngineId?.ToString() ?? string.Empty
                },
                {
                    "competitorStatsEngineId",
                    team.TeamId?.StatsEngineId.ToString() ?? string.Empty
                }
            }
        };
    }

    private static Competitor? MapActionCompetitor(GameAction? action, ActionLogValue value)
    {
        return MapCompetitor(action?.TeamId, value);
    }

    private static Competitor? MapCompetitor(TeamIdDto? teamId, ActionLogValue value)
    {
        // A null or zero team id yields no competitor, so the ejection is built with an empty
        // Competitors array.
        if (teamId is null or 0)
        {
            return null;
        }

        var team = value.GetTeam(teamId.Value);

        return new Competitor
        {
            Id = team.TeamId?.QuadeTraId.ToString() ?? string.Empty,
            ExternalIds = new Dictionary<string, string>
            {
                {
                    "statsEngineId",
                    team.TeamId?.StatsEngineId.ToString() ?? string.Empty
                }
            }
        };
    }

    /// <summary>
    /// Returns the event to publish, or null when nothing changed. That is a new ejection when the
    /// tracker now gives a reason and none is stored, or a rebuilt one when the stored one differs
    /// by AreEqual. When the reason has gone back to None, it is the removed event stamped as
    /// deleted. value.Ejections is changed in the same step as the return.
    /// </summary>
    private EjectionEvent? MapEjection(FoulModel foul, RemoteDataValue value, GameValue gameValue)
    {
        if (foul.Player is null)
        {
            return null;
        }

        long playerId = foul.Player.Id.LiveStatsId;

        // Only enabled fouls count, so disabling a foul can lower the reason to None and lead to
        // the delete branch.
        List<FoulModel> playerFouls = gameValue.ActionLog.GetGameActions<FoulModel>(
            x => x.Player?.Id.LiveStatsId == playerId && !x.IsDisabled,
            includeDisabled: false);

        EjectionReason reason = GetEjectionReason(gameValue.FixtureId, playerId, playerFouls, gameValue);

        bool hasExistingEjection = value.Ejections.ContainsKey(playerId);
        bool shouldHaveEjection = reason != EjectionReason.None;

        // The player's last enabled foul supplies the clock, period and timestamps. The incoming
        // foul is used only when the player has no enabled fouls left, for example after that foul
        // itself was disabled.
        FoulModel referenceFoul = playerFouls.LastOrDefault() ?? foul;

        // create
        if (!hasExistingEjection && shouldHaveEjection)
        {
            EjectionEvent ejectionEvent = MapEjection(
                referenceFoul,
                gameValue,
                reason,
                referenceFoul.Metadata.CreatedUtc);

            value.Ejections.Add(playerId, ejectionEvent);

            return ejectionEvent;
        }

        // update
        if (hasExistingEjection && shouldHaveEjection)
        {
            if (!value.Ejections.TryGetValue(playerId, out EjectionEvent? oldEjection))
            {
                return null;
            }

            // CreatedUtc is carried over from the stored event, so an ejection keeps its first
            // creation time across updates.
            EjectionEvent newEjection = MapEjection(
                referenceFoul,
                gameValue,
                reason,
                createdUtc: oldEjection.Audit.CreatedUtc,
                updatedUtc: referenceFoul.Metadata.UpdatedUtc,
                editedUtc: referenceFoul.Metadata.EditedUtc);

            // When the rebuilt event matches, control falls through. The delete branch cannot
            // match because a reason exists, so null is returned and the stored event is kept.
            if (!AreEqual(oldEjection, newEjection))
            {
                value.Ejections[playerId] = newEjection;

                return newEjection;
            }
        }

        // delete
        if (hasExistingEjection && !shouldHaveEjection
            && value.Ejections.Remove(playerId, out EjectionEvent? orphanedEjection))
        {
            // The event is already out of value.Ejections here. It is returned with deletion and
            // update times set to now so receivers can retract it.
            orphanedEjection.Audit.DeletedUtc = _timeProvider.UtcNow();
            orphanedEjection.Audit.UpdatedUtc = _timeProvider.UtcNow();

            return orphanedEjection;
        }

        return null;
    }

    private EjectionReason GetEjectionReason(
        string fixtureId,
        long playerId,
        IEnumerable<FoulModel> playerFouls,
        GameValue gameValue)
    {
        // Each foul is rebuilt with the game's configured period length and its free-throw count
        // as an integer, which is the form the foul tracker takes.
        Foul[] fouls = playerFouls.Select(x => new Foul
        {
            FixtureId = gameValue.FixtureId,
            Id = x.Id,
            TeamId = x.TeamId,
            PersonReference = PersonReference.FromPlayer(x.Player?.Id.LiveStatsId),
            Type = x.Subtype,
            Period = new(
                x.InGameTime.Period.Number,
                gameValue.GameSetup.GameRules.PeriodLength,
                x.InGameTime.Period.IsOvertime),
            IsCompensation = x.IsCompensated,
            FreeThrowsAwarded = x.AwardedFreeThrowsCount.ToInteger()
        }).ToArray();

        EjectionReason reason = _foulTracker.FindEjectionReason(fixtureId, playerId, fouls);
        return reason;
    }

    private EjectionEvent? MapEjection(
        FoulModel ejectingFoul,
        GameValue gameValue,
        EjectionReason ejectionReason,
        DateTime createdUtc,
        DateTime? updatedUtc = null,
        DateTime? editedUtc = null,
        DateTime? deletedUtc = null)
    {
        Competitor? competitor = MapActionCompetitor(ejectingFoul, gameValue.ActionLog);

        // The id depends only on the player's LiveStats id, so each player has at most one
        // ejection. Start and end clocks are both the foul's period time, giving the event no
        // duration.
        var ejectionEvent = new EjectionEvent
        {
            Id = $"ejection-{ejectingFoul.Player!.Id.LiveStatsId}",
            EventType = MapEventType<EjectionEvent>(),
            StartGameClock = ejectingFoul.InGameTime.PeriodTime.Time,
            EndGameClock = ejectingFoul.InGameTime.PeriodTime.Time,
            Attributes = new EjectionAttributes
            {
                IsCompleted = true,
                Type = MapEjectionType(ejectionReason),
                ParticipantRole = MapEjectionParticipantRole(ejectingFoul, gameValue)
            },
            Competitor = competitor,
            Competitors = competitor is not null ? [competitor] : [],
            Participants = MapEjectionParticipants(ejectingFoul, gameValue.ActionLog),
            Period = MapPeriod(ejectingFoul.InGameTime.Period),
            Audit = MapAuditFields(ejectingFoul.Metadata)
        };

        // Audit values from the foul's metadata are replaced by the caller's timestamps, and
        // PublishedUtc is set to now on every build.
        ejectionEvent.Audit.CreatedUtc = createdUtc;
        ejectionEvent.Audit.UpdatedUtc = updatedUtc;
        ejectionEvent.Audit.EditedUtc = editedUtc;
        ejectionEvent.Audit.DeletedUtc = deletedUtc;
        ejectionEvent.Audit.PublishedUtc = _timeProvider.UtcNow();

        return ejectionEvent;
    }

    /// <summary>
    /// Disqualified, FlagrantTwo and Fighting map to Disqualification; every other non-empty
    /// reason counts as FouledOut.
    /// </summary>
    private static EjectionType MapEjectionType(EjectionReason reason)
    {
        // Callers in this file build events only for reasons other than None, so Unknown serves as
        // a fallback.
        if (reason is EjectionReason.None)
        {
            return EjectionType.Unknown;
        }

        if (reason is EjectionReason.Disqualified or EjectionReason.FlagrantTwo or EjectionReason.Fighting)
        {
            return EjectionType.Disqualification;
        }

        return EjectionType.FouledOut;
    }

    /// <summary>
    /// Role is Coach only when the fouling person is a non-deleted team member of coach type and
    /// not listed as a player; all other cases, including unknown teams, give Player.
    /// </summary>
    private static ParticipantRole MapEjectionParticipantRole(FoulModel foul, GameValue gameValue)
    {
        long fouledPersonId = foul.Player!.Id.LiveStatsId;

        // Team ids other than Team1 and Team2 give no team, and the role falls back to Player.
        SharedAggregators.Setups.Models.TeamModel? teamModel = foul.TeamId switch
        {
            TeamIdDto.Team1 => gameValue.GameSetup.TeamOne,
            TeamIdDto.Team2 => gameValue.GameSetup.TeamTwo,
            _ => null
        };

        if (teamModel is null)
        {
            return ParticipantRole.Player;
        }

        // Being listed among the team's players wins, and no deleted flag is checked for it. Only
        // after that are non-deleted members searched, where head and assistant coaches both count
        // as Coach.
        bool isPlayer = teamModel.Players.Any(p => p.Id.LiveStatsId == fouledPersonId);

        if (isPlayer)
        {
            return ParticipantRole.Player;
        }

        TeamMemberInfoDtoV2? member = teamModel.Members.FirstOrDefault(m => !m.IsDeleted && m.Id.LiveStatsId == fouledPersonId);

        if (member?.Type is TeamMemberTypeDto.Coach or TeamMemberTypeDto.AssistantCoach)
        {
            return ParticipantRole.Coach;
        }

        return ParticipantRole.Player;
    }

    /// <summary>
    /// Yields zero or one participant, typed Ejected. The array is empty when the foul has no
    /// player or MapActionParticipant finds no team.
    /// </summary>
    private static Participant[] MapEjectionParticipants(FoulModel foul, ActionLogValue value)
    {
        var participants = new List<Participant>();

        if (foul.Player is not null)
        {
            Participant? participant = MapActionParticipant(
                foul,
                value,
                ParticipantType.Ejected);

            if (participant is not null)
            {
                participants.Add(participant);
            }
        }

        return participants.ToArray();
    }

    /// <summary>
    /// Only clocks, ejection type and participant role are compared. A change in period,
    /// competitor, participants or audit times alone triggers no update, for example a later foul
    /// at the same clock time in another period leaves the stored event in place.
    /// </summary>
    private static bool AreEqual(EjectionEvent old, EjectionEvent @new)
    {
        return old.StartGameClock == @new.StartGameClock
               && old.EndGameClock == @new.EndGameClock
               && old.Attributes.Type == @new.Attributes.Type
               && old.Attributes.ParticipantRole == @new.Attributes.ParticipantRole;
    }
}
