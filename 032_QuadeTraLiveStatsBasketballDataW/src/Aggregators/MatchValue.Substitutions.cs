/*
 * Records rebound edits, substitutions and field goals in the match's action log and returns the
 * resulting messages through Wrap. Each public method builds or changes ActionMessage objects and
 * passes them to shared helpers that add, insert, edit or remove entries in _gameActionMessages.
 * After a two-team substitution, both teams' players on court are refreshed and a clone of
 * _teamsMessage is queued as a sequence message. AddSubstitutions always does this refresh.
 * InsertSubstitutions and EditSubstitutions do it only when the affected group is the latest
 * substitution in the log. Editing a group also re-times that team's other substitutions in the
 * group to the group's new game time.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Extensions;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;

/// <summary>
/// The Match value.
/// </summary>
public sealed partial class MatchValue : AggregatedValueBase
{
    /// <summary>
    /// Overwrites an existing rebound's clock, team and player, then recomputes its subtype against
    /// its parent message and records the change as an edited linked action.
    /// </summary>
    public IdMessageBase[] EditRebound(int reboundId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, long? playerId, bool isDeadBall)
    {
        var action = GetActionMessage(reboundId);
        action.Clock = gameTime.GameTime?.ToDwhGameTime();
        action.TeamNumber = GetTeam(teamId).TeamNumber;
        // When playerId is null, or GetPlayerPno yields null, the player number falls back to 0.
        action.PlayerId = GetPlayerPno(action.TeamNumber, playerId) ?? 0;
        action.EditedUtc = gameTime.ActualTimeUtc.ToUniversalTime();
        // A missing playerId marks a team rebound. The parent message supplies the team that
        // decides offensive versus defensive.
        UpdateReboundQualification(action, !playerId.HasValue, isDeadBall, GetParentMessage(action));
        return Wrap(AddEditedLinkedActionMessage(action, gameTime.ActualTimeUtc, reboundId));
    }

    /// <summary>
    /// Sets the rebound subtype from the team of the parent shot. Same team is offensive, other
    /// team is defensive. A dead-ball team rebound gets OffensiveDeadBall or DefensiveDeadBall and never keeps the
    /// Team qualifier.
    /// </summary>
    private static void UpdateReboundQualification(ActionMessage rebound, bool isTeamRebound, bool isDeadBall,
        ActionMessage shot)
    {
        var isTeamMatch = shot.TeamNumber == rebound.TeamNumber;
        // The Team qualifier is cleared first so that editing a team rebound into a player rebound
        // leaves no stale qualifier. It is added back only for a live-ball team rebound.
        rebound.RemoveQualifier(ActionQualifier.Team);
        if (isTeamRebound)
        {
            if (isDeadBall)
            {
                // Example: a dead-ball team rebound by team 1 after a team 1 shot becomes
                // OffensiveDeadBall and returns without the Team qualifier.
                rebound.SubType = isTeamMatch ? ActionSubtype.OffensiveDeadBall : ActionSubtype.DefensiveDeadBall;
                return;
            }

            rebound.AddQualifier(ActionQualifier.Team);
        }

        // Player rebounds and live-ball team rebounds end here. Example: a team 2 rebound after a
        // team 1 shot becomes Defensive.
        rebound.SubType = isTeamMatch ? ActionSubtype.Offensive : ActionSubtype.Defensive;
    }

    /// <summary>
    /// Appends one substitution action per entry for a single team, all sharing the group id. The
    /// players on court and the teams message are left untouched.
    /// </summary>
    public IdMessageBase[] AddSubstitution(Guid substitutionGroupId, GameActionTimeInfoDto gameTime, TeamIdDto teamId,
        PlayerSubstitutionDto[]? playerSubstitutions)
    {
        // A null or empty array produces no actions and returns _noMessages.
        if (playerSubstitutions == null || !playerSubstitutions.Any())
        {
            return _noMessages;
        }

        return Wrap(playerSubstitutions.Select(ps => AddActionMessage(CreateSubstitution(substitutionGroupId,
                gameTime, teamId, ps), gameTime.ActualTimeUtc, ps.SubstitutionId))
        );
    }

    /// <summary>
    /// Appends team 1's substitutions, then team 2's, and then always refreshes both lineups and
    /// queues a teams snapshot.
    /// </summary>
    public IdMessageBase[] AddSubstitutions(Guid substitutionGroupId, GameActionTimeInfoDto gameTime,
        IEnumerable<PlayerSubstitutionDto> team1PlayerSubstitutions,
        IEnumerable<PlayerSubstitutionDto> team2PlayerSubstitutions,
        long[] team1PlayersOnCourt, long[] team2PlayersOnCourt)
    {
        var idMessages = new List<IdMessageBase>();
        idMessages.AddRange(team1PlayerSubstitutions.Select(ps => AddActionMessage(
            CreateSubstitution(substitutionGroupId, gameTime, TeamIdDto.Team1, ps), gameTime.ActualTimeUtc,
            ps.SubstitutionId)));
        idMessages.AddRange(team2PlayerSubstitutions.Select(ps => AddActionMessage(
            CreateSubstitution(substitutionGroupId, gameTime, TeamIdDto.Team2, ps), gameTime.ActualTimeUtc,
            ps.SubstitutionId)));
        // Player ids are mapped to player numbers per team before the on-court list is replaced.
        GetTeam(TeamIdDto.Team1)
            .UpdatePlayersOnCourt(team1PlayersOnCourt.Select(x => GetPlayerPno(TeamIdDto.Team1, x)).ToArray());
        GetTeam(TeamIdDto.Team2)
            .UpdatePlayersOnCourt(team2PlayersOnCourt.Select(x => GetPlayerPno(TeamIdDto.Team2, x)).ToArray());
        // A clone of the teams message, not the shared instance, is queued as a sequence message.
        idMessages.Add(AddSequenceMessage(_teamsMessage.Clone()));
        return Wrap(idMessages);
    }

    /// <summary>
    /// Inserts both teams' substitutions at a relative position in the log. The same position
    /// object is passed to both calls, so with After, team 2's entries are anchored behind team 1's
    /// last inserted entry.
    /// </summary>
    public IdMessageBase[] InsertSubstitutions(GameActionRelativePositionDto position, Guid substitutionGroupId,
        GameActionTimeInfoDto gameTime,
        PlayerSubstitutionDto[] team1Substitutions, PlayerSubstitutionDto[] team2Substitutions,
        long[] team1PlayersOnCourt, long[] team2PlayersOnCourt)
    {
        var idMessages = new List<IdMessageBase>();
        idMessages.AddRange(CreateSubstitutions(substitutionGroupId, gameTime, TeamIdDto.Team1, team1Substitutions,
            position));
        idMessages.AddRange(CreateSubstitutions(substitutionGroupId, gameTime, TeamIdDto.Team2, team2Substitutions,
            position));

        var lastSubstitution =
            _gameActionMessages.GetLastAction(ActionType.Substitution);
        // If the group is not the last substitution in the log, the insert is historical, and the
        // current lineup and teams message are not changed.
        if (lastSubstitution == null || lastSubstitution.SubstitutionGroupId != substitutionGroupId)
        {
            return Wrap(idMessages);
        }

        GetTeam(TeamIdDto.Team1)
            .UpdatePlayersOnCourt(team1PlayersOnCourt.Select(x => GetPlayerPno(TeamIdDto.Team1, x)).ToArray());
        GetTeam(TeamIdDto.Team2)
            .UpdatePlayersOnCourt(team2PlayersOnCourt.Select(x => GetPlayerPno(TeamIdDto.Team2, x)).ToArray());
        idMessages.Add(AddSequenceMessage(_teamsMessage.Clone()));
        return Wrap(idMessages);
    }

    /// <summary>
    /// With After, each inserted action becomes the anchor for the next, so inserting A and B after
    /// X gives X, A, B. The caller's position object is changed in place. With Before, the anchor
    /// stays fixed.
    /// </summary>
    private IdMessageBase[] CreateSubstitutions(Guid substitutionGroupId, GameActionTimeInfoDto gameTime,
        TeamIdDto teamId, IEnumerable<PlayerSubstitutionDto> playerSubstitutions,
        GameActionRelativePositionDto position)
    {
        var idMessages = new List<IdMessageBase>();
        foreach (var ps in playerSubstitutions)
        {
            var action = CreateSubstitution(substitutionGroupId, gameTime, teamId, ps);
            idMessages.Add(AddInsertedActionMessage(position, ps.SubstitutionId, action, gameTime.ActualTimeUtc));
            if (position.Order == RelativeOrderDto.After)
            {
                position.GameActionId = ps.SubstitutionId;
            }
        }

        return idMessages.ToArray();
    }

    /// <summary>
    /// Single-team insert that does not update the lineup or the teams message.
    /// </summary>
    public IdMessageBase[] InsertSubstitution(GameActionRelativePositionDto position, Guid substitutionGroupId,
        GameActionTimeInfoDto gameTime,
        TeamIdDto teamId, IEnumerable<PlayerSubstitutionDto> playerSubstitutions)
    {
        return Wrap(CreateSubstitutions(substitutionGroupId, gameTime, teamId, playerSubstitutions, position));
    }

    /// <summary>
    /// Applies modifications, additions and deletions to one team's part of a group, then re-times
    /// it. The lineup is not refreshed.
    /// </summary>
    public IdMessageBase[] EditSubstitutionGroup(Guid substitutionGroupId, TeamIdDto teamId,
        GameActionTimeInfoDto gameTime, PlayerSubstitutionDto[] modifiedSubstitutions,
        PlayerSubstitutionDto[] addedSubstitutions, int[] deletedSubstitutionIds)
    {
        return Wrap(EditSubstitutionsInternal(substitutionGroupId, teamId, gameTime, modifiedSubstitutions,
            addedSubstitutions, deletedSubstitutionIds));
    }

    /// <summary>
    /// Only additions and removals are passed here, and the modified list is always empty. Team 1
    /// is processed first when it has additions, otherwise team 2 goes first. Example: team 1 adds
    /// nothing and team 2 adds one, so team 2's edit runs first.
    /// </summary>
    public IdMessageBase[] EditSubstitutions(Guid substitutionGroupId, GameActionTimeInfoDto gameTime,
        PlayerSubstitutionDto[] team1AddedSubstitutions, PlayerSubstitutionDto[] team2AddedSubstitutions,
        int[] team1RemovedSubstitutionIds, int[] team2RemovedSubstitutionIds,
        long[] team1PlayersOnCourt, long[] team2PlayersOnCourt)
    {
        var idMessages = new List<IdMessageBase>();

        if (team1AddedSubstitutions.Any())
        {
            idMessages.AddRange(EditSubstitutionsInternal(substitutionGroupId, TeamIdDto.Team1, gameTime,
                Array.Empty<PlayerSubstitutionDto>(), team1AddedSubstitutions, team1RemovedSubstitutionIds));
            idMessages.AddRange(EditSubstitutionsInternal(substitutionGroupId, TeamIdDto.Team2, gameTime,
                Array.Empty<PlayerSubstitutionDto>(), team2AddedSubstitutions, team2RemovedSubstitutionIds));
        }
        else
        {
            idMessages.AddRange(EditSubstitutionsInternal(substitutionGroupId, TeamIdDto.Team2, gameTime,
                Array.Empty<PlayerSubstitutionDto>(), team2AddedSubstitutions, team2RemovedSubstitutionIds));
            idMessages.AddRange(EditSubstitutionsInternal(substitutionGroupId, TeamIdDto.Team1, gameTime,
                Array.Empty<PlayerSubstitutionDto>(), team1AddedSubstitutions, team1RemovedSubstitutionIds));
        }

        var lastSubstitution =
            _gameActionMessages.GetLastAction(ActionType.Substitution);
        // Same rule as InsertSubstitutions: the lineup and snapshot follow only when this group is
        // the latest substitution in the log.
        if (lastSubstitution == null || lastSubstitution.SubstitutionGroupId != substitutionGroupId)
        {
            return Wrap(idMessages);
        }

        GetTeam(TeamIdDto.Team1)
            .UpdatePlayersOnCourt(team1PlayersOnCourt.Select(x => GetPlayerPno(TeamIdDto.Team1, x)).ToArray());
        GetTeam(TeamIdDto.Team2)
            .UpdatePlayersOnCourt(team2PlayersOnCourt.Select(x => GetPlayerPno(TeamIdDto.Team2, x)).ToArray());
        idMessages.Add(AddSequenceMessage(_teamsMessage.Clone()));
        return Wrap(idMessages);
    }

    /// <summary>
    /// Runs in a fixed order: modify, add, delete, then re-time the team's substitutions in the
    /// group.
    /// </summary>
    private IEnumerable<IdMessageBase> EditSubstitutionsInternal(Guid substitutionGroupId,
        TeamIdDto teamId, GameActionTimeInfoDto gameTime, IEnumerable<PlayerSubstitutionDto> modifiedSubstitutions,
        IReadOnlyCollection<PlayerSubstitutionDto> addedSubstitutions,
        IEnumerable<int> deletedSubstitutionIds)
    {
        var messages = new List<IdMessageBase>();

        foreach (var m in modifiedSubstitutions.OrEmptyIfNull())
        {
            var action = GetActionMessage(m.SubstitutionId);
            // A modified entry gets a new player and game time but keeps its In or Out subtype.
            action.PlayerId = GetPlayerPno(teamId, m.PlayerId);
            action.SetGameTime(gameTime);
            messages.Add(AddEditedActionMessage(action, gameTime.ActualTimeUtc, m.SubstitutionId));
        }

        if (addedSubstitutions != null && addedSubstitutions.Count > 0)
        {
            // Last throws InvalidOperationException when no substitution of this group exists in
            // the log.
            var lastSubstitution = _gameActionMessages.Last(item => item.ActionType == ActionType.Substitution &&
                                                                    item.SubstitutionGroupId == substitutionGroupId);
            // If any action follows the group's last substitution, additions are inserted after it
            // rather than appended. Every addition is anchored to that same entry, because the
            // anchor is not advanced here.
            if (_gameActionMessages.GetNextAction(lastSubstitution.Id) != null)
            {
                var position = new GameActionRelativePositionDto
                {
                    GameActionId = _gameActionMessages.GetDomainId(lastSubstitution),
                    Order = RelativeOrderDto.After
                };
                foreach (var ps in addedSubstitutions)
                {
                    var am = CreateSubstitution(substitutionGroupId, gameTime, teamId,
                        ps);
                    messages.Add(
                        AddInsertedActionMessage(position, ps.SubstitutionId, am, _timeProvider.UtcNow()));
                }
            }
            else
            {
                foreach (var ps in addedSubstitutions)
                {
                    var am = CreateSubstitution(substitutionGroupId, gameTime, teamId,
                        ps);
                    // In the append path, InsertedUtc is taken from the edit's actual time.
                    am.InsertedUtc = gameTime.ActualTimeUtc.ToUniversalTime();
                    messages.Add(AddActionMessage(am, gameTime.ActualTimeUtc, ps.SubstitutionId));
                }
            }
        }

        foreach (var id in deletedSubstitutionIds.OrEmptyIfNull())
        {
            // Each deletion's messages from RemoveAction are added to the result.
            var idMessages = RemoveAction(id, gameTime.ActualTimeUtc);
            messages.AddRange(idMessages);
        }

        // Runs last, so entries just created or modified with the new game time no longer differ
        // and are skipped.
        var editedMessages = UpdateSubstitutionTimesOnEdit(teamId, substitutionGroupId, gameTime);
        messages.AddRange(editedMessages);
        return messages;
    }

    private IEnumerable<IdMessageBase> UpdateSubstitutionTimesOnEdit(TeamIdDto teamId, Guid substitutionGroupId,
        GameActionTimeInfoDto gameTime)
    {
        var editedMessages = new List<IdMessageBase>();
        // Re-times the substitutions of this team's edited group that are not yet at the group's
        // new game time.
        var playerTime = _gameActionMessages.Where(item => item.TeamNumber == (int)teamId &&
                                                           item.ActionType == ActionType.Substitution &&
                                                           IsGreaterOrEqualsGameTime(item, item.SubstitutionGroupId,
                                                               substitutionGroupId, gameTime)).ToList();
        foreach (var item in playerTime)
        {
            item.SetGameTime(gameTime);
            // Each re-timed item is sent as an edit under its domain id, looked up from the
            // message.
            editedMessages.Add(AddEditedActionMessage(item, gameTime.ActualTimeUtc, GetMessageDomainId(item)));
        }

        return editedMessages;
    }

    /// <summary>
    /// True for a substitution of the given group whose period or clock differs from the group's
    /// game time.
    /// </summary>
    private static bool IsGreaterOrEqualsGameTime(ActionMessage item, Guid itemGroupId, Guid groupId,
        GameActionTimeInfoDto gameTime)
    {
        // Example: the group is at period 2, 05:00, and an item of the group is at period 2,
        // 06:00. The clocks differ, so the result is true and the item is re-timed.
        return itemGroupId == groupId &&
               (item.Period != gameTime.Period.Number || item.Clock != gameTime.GameTime?.ToDwhGameTime());
    }

    private ActionMessage CreateSubstitution(Guid substitutionGroupId, GameActionTimeInfoDto gameTime,
        TeamIdDto teamId, PlayerSubstitutionDto playerSubstitution)
    {
        var action = CreateActionMessage(gameTime, ActionType.Substitution, teamId, true);
        // Any substitution type other than In is recorded as Out.
        action.SubType = playerSubstitution.Type == SubstitutionTypeDto.In
            ? ActionSubtype.In
            : ActionSubtype.Out;
        action.PlayerId = GetPlayerPno(teamId, playerSubstitution.PlayerId);
        action.SubstitutionGroupId = substitutionGroupId;
        return action;
    }

    /// <summary>
    /// Records a two- or three-point attempt with its location and qualifiers, credits the team
    /// scorer only when the shot is made, then appends the action.
    /// </summary>
    public IdMessageBase[] AddFieldGoal(int shotId, GameActionTimeInfoDto gameTime,
        CourtLocationInfoDto location, TeamIdDto teamId, bool succeeded,
        bool secondChancePoints, bool pointsFromTurnover)
    {
        var actionType =
            location.Points == ScoringPointsDto.Two ? ActionType.TwoPoints : ActionType.ThreePoints;
        var action = CreateActionMessage(gameTime, actionType, teamId, succeeded);
        action.SetLocation(location);

        if (secondChancePoints)
        {
            action.AddQualifier(ActionQualifier.SecondChance);
        }

        if (pointsFromTurnover)
        {
            action.AddQualifier(ActionQualifier.FromTurnover);
        }

        ProcessPointsInPaint(action, location);

        if (succeeded)
        {
            // Example: a made shot with Points equal to Two calls AddShot(shotId, 2).
            GetTeamScorer((int)teamId).AddShot(shotId,
                actionType == ActionType.TwoPoints ? 2 : 3);
        }

        // The message from AddActionMessage is not returned. The caller gets the result of
        // ResumeInterruptedMatch instead.
        AddActionMessage(action, gameTime.ActualTimeUtc, shotId);
        return ResumeInterruptedMatch(action);
    }
}
