/*
 * Handles team, official, rules and post-game edit commands on the fixture aggregate. Each
 * internal method checks the request against current state, such as match state, license options,
 * ruleset configuration, recorded game actions and substitution groups. If the request passes, it
 * publishes one event DTO through PublishEvent. Failures throw ErrorCode exceptions carrying
 * localized Resources messages. Several methods return early when the requested value already
 * equals the current one, so no redundant events are produced. The closing ApplyEvent overload
 * applies a game-time edit to a stored action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PostGameEdits;
using QuadeTra.LiveStats.Basketball.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain;

public sealed partial class Fixture : AggregateRoot<string>
{
    /// <summary>
    /// Validates a full replacement roster, then publishes it with the shirt set. The checks run in
    /// order: starting five still active, then recorded actions and substitutions (only after
    /// pregame), then license restrictions.
    /// </summary>
    internal void UpdateTeamPlayers(TeamIdDto teamId, Player[] newPlayers, ShirtSet shirtSet)
    {
        var team = GetTeam(teamId);
        team.ValidatePlayers(newPlayers);

        // Ids are LiveStats ids, the same form used by the starting five, action player ids and
        // substitution groups below.
        var inactivePlayerIds = newPlayers
            .Where(p => p.IsActive is false)
            .Select(p => p.Id.LiveStatsId)
            .ToList();

        // Deactivating even one starting-five player rejects the whole update.
        if (team
            .GetStartingFive()
            .Intersect(inactivePlayerIds)
            .ToList() is { Count: > 0 })
        {
            throw ErrorCode
                .StartingFivePlayersMustBeMarkedAsActive
                .Exception(Resources.StartingFivePlayersMustBeMarkedAsActive);
        }

        // In PreGame the action and substitution checks are skipped, so players can be deactivated
        // freely.
        if (MatchState != MatchState.PreGame)
        {
            // Considers only this team's actions that carry a player id; Distinct keeps each
            // offending player once.
            var playerIdsWithActionsRegistered = _gameActions
                .Where(a => a.Team == team)
                .OfType<IGameActionWithPlayer>()
                .Where(p => p.PlayerId.HasValue)
                .Select(p => p.PlayerId.GetValueOrDefault())
                .Where(pid => inactivePlayerIds.Contains(pid))
                .Distinct()
                .ToArray();
            if (playerIdsWithActionsRegistered is { Length: > 0 })
            {
                // The message lists shirt numbers taken from the current roster, joined like "4,
                // 11".
                var playerShirtNumbers = team.Players.Where(p => playerIdsWithActionsRegistered.Contains(p.Id.LiveStatsId)).Select(p => p.ShirtNumber);

                throw ErrorCode
                    .CannotDeactivatePlayerWithGameActionsRegistered
                    .Exception(string.Format(Resources.CannotDeactivatePlayerWithGameActionsRegistered, string.Join(", ", playerShirtNumbers)));
            }

            // A player can appear in several groups and be added more than once. Filtering
            // team.Players below still names each player once.
            var playerIdsWithSubstitutionsRegistered = new List<long>();

            foreach (var g in _substitutionGroups)
            {
                playerIdsWithSubstitutionsRegistered.AddRange(g.GetPlayersOnCourt(teamId).Where(playOnCourt => inactivePlayerIds.Contains(playOnCourt)));
            }

            if (playerIdsWithSubstitutionsRegistered.Count > 0)
            {
                var playerShirtNumbers = team.Players.Where(p => playerIdsWithSubstitutionsRegistered.Contains(p.Id.LiveStatsId)).Select(p => p.ShirtNumber);
                // Uses the same error code as the action case but a different message resource.
                throw ErrorCode
                    .CannotDeactivatePlayerWithGameActionsRegistered
                    .Exception(message: string.Format(Resources.CannotDeactivatePlayerThatIsPartOfFlaggedSubstitution, string.Join(", ", playerShirtNumbers)));
            }
        }

        // License checks run only when the team already has players, so an empty team can be
        // filled regardless of license.
        if (team.Players.Any()
            && (_licenseOptions.AllowEditingPlayers is false
                || _licenseOptions.AllowEditingPlayerDetails is false))
        {
            var isBasicDataChanged = false;
            var isExtendedDataChanged = false;
            foreach (var player in team.Players.ToArray())
            {
                // Matched by LiveStats id. Only existing players are iterated, so a player present
                // only in newPlayers sets neither flag. A player missing from newPlayers sets both
                // flags.
                var playerToUpdate = newPlayers.FirstOrDefault(p => p.Id.LiveStatsId == player.Id.LiveStatsId);

                if (playerToUpdate is null
                    || player.IsBasicDataEqual(playerToUpdate) is false)
                {
                    isBasicDataChanged = true;
                }

                if (playerToUpdate is null
                    || player.IsExtendedDataEqual(playerToUpdate) is false)
                {
                    isExtendedDataChanged = true;
                }
            }

            // With player editing disallowed, any basic or extended change is rejected.
            if (_licenseOptions.AllowEditingPlayers is false
                && (isBasicDataChanged || isExtendedDataChanged))
            {
                throw ErrorCode.CannotEditPlayers.Exception(Resources.CannotEditPlayers);
            }

            // With only detail editing disallowed, basic changes pass but extended changes are
            // rejected.
            if (_licenseOptions.AllowEditingPlayerDetails is false
                && isExtendedDataChanged)
            {
                throw ErrorCode.CannotEditPlayerDetailedInfo.Exception(Resources.CannotEditPlayerDetailedInfo);
            }
        }

        PublishEvent(new TeamPlayersUpdatedEventDtoV2(Id, teamId, newPlayers.Select(x => x.ToDto()).ToArray(), shirtSet.ToDto()));
    }

    /// <summary>
    /// A null or empty members array publishes an empty member list. When player-as-coach selection
    /// is enabled and an active PlayerAsCoach is present, exactly one active Coach is required
    /// unless every member is Coach-typed. For example, [PlayerAsCoach active, Coach active, Coach
    /// active] gives two active coaches and throws.
    /// </summary>
    internal void UpdateTeamMembers(TeamIdDto teamId, Commands.GameSetup.TeamMember[]? members)
    {
        var updatedMembersList = Array.Empty<TeamMember>();
        if (members is { Length: > 0 })
        {
            if (GameRuleset.Setup.Configuration.IsPregamePlayerAsCoachSelectionEnabled
                && members.Any(m => m.Type == Commands.GameSetup.TeamMemberType.PlayerAsCoach && m.IsActive))
            {
                var numberOfActiveCoaches = members.Count(m => m.Type == Commands.GameSetup.TeamMemberType.Coach && m.IsActive);
                if (numberOfActiveCoaches != 1
                    && members.Any(x => x.Type != Commands.GameSetup.TeamMemberType.Coach))
                {
                    throw ErrorCode
                        .TeamMustHaveExactlyOnePrimaryCoach
                        .Exception(Resources.TeamMustHaveExactlyOnePrimaryCoach);
                }
            }

            // Null entries are dropped before translation.
            updatedMembersList = members
                .Where(x => x is not null)
                .Select(CommandModelTranslator.Translate)
                .ToArray();
        }

        PublishEvent(
            new TeamMembersUpdatedEventDtoV2(
                Id,
                teamId,
                updatedMembersList.Select(x => x.ToDto()).ToArray()));
    }

    /// <summary>
    /// Appends one Coach-typed member with blank details per id, then publishes the whole list
    /// including existing members.
    /// </summary>
    internal void AddAccompanyingDelegationMembers(TeamIdDto teamId, long[] memberIds)
    {
        var updatedMembersList = GetTeam(teamId).Members.ToList();

        foreach (var memberId in memberIds)
        {
            // GetNextPno is handed the list as it grows, so each new member sees the Pnos of those
            // added earlier in this loop.
            updatedMembersList.Add(new TeamMember(
                Domain.Id.WithLiveStats(memberId),
                IdHelper.GetNextPno(updatedMembersList.Select(x => x.Pno).ToArray()),
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                TeamMemberTypeDto.Coach,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                isDeleted: false,
                license: string.Empty));
        }

        PublishEvent(
            new TeamMembersUpdatedEventDtoV2(
                Id,
                teamId,
                updatedMembersList.Select(x => x.ToDto()).ToArray()));
    }

    /// <summary>
    /// Sets IsDeleted directly on the team's member objects, then publishes the list. First throws
    /// if an id is not among the members.
    /// </summary>
    internal void DisableAccompanyingDelegationMembers(TeamIdDto teamId, long[] memberIds)
    {
        var updatedMembersList = GetTeam(teamId).Members;

        foreach (var memberId in memberIds)
        {
            updatedMembersList
                .First(x => x.Id.LiveStatsId == memberId)
                .IsDeleted = true;
        }

        PublishEvent(
            new TeamMembersUpdatedEventDtoV2(
                Id,
                teamId,
                updatedMembersList.Select(x => x.ToDto()).ToArray()));
    }

    /// <summary>
    /// Refuses when bench location is not allowed or setup can no longer change, and does nothing
    /// when unchanged. The other team gets the negated location.
    /// </summary>
    internal void UpdateTeamBenchLocation(TeamIdDto teamId, Domain.Location benchLocation)
    {
        CheckIfTeamBenchLocationAllowed();
        CheckCanUpdateSetupInfo();

        if (GetTeam(teamId).BenchLocation == benchLocation)
        {
            return;
        }

        var team1BenchLocation = benchLocation.ToDto();
        var team2BenchLocation = benchLocation.Negate().ToDto();

        // Event arguments are always ordered team1, team2. Setting Team2 to X yields (Negate(X),
        // X).
        PublishEvent(
            teamId == TeamIdDto.Team1
                ? new TeamBenchLocationUpdatedEventDto(Id, team1BenchLocation, team2BenchLocation)
                : new TeamBenchLocationUpdatedEventDto(Id, team2BenchLocation, team1BenchLocation));
    }

    /// <summary>
    /// Mirrors the bench location logic but skips CheckCanUpdateSetupInfo, so it is not limited by
    /// the setup-update check.
    /// </summary>
    internal void UpdateTeamShootingDirection(TeamIdDto teamId, Domain.Location shootingDirection)
    {
        CheckIfShootingDirectionAllowed();

        if (GetTeam(teamId).ShootingDirection == shootingDirection)
        {
            return;
        }

        var team1ShootingDirection = shootingDirection.ToDto();
        var team2ShootingDirection = shootingDirection.Negate().ToDto();

        PublishEvent(
            teamId == TeamIdDto.Team1
                ? new TeamShootingDirectionUpdatedEventDto(Id, team1ShootingDirection, team2ShootingDirection)
                : new TeamShootingDirectionUpdatedEventDto(Id, team2ShootingDirection, team1ShootingDirection));
    }

    internal void UpdateOfficials(Official[] newOfficials)
    {
        ValidateOfficials(newOfficials);

        // Current and new officials are compared position by position. The restriction applies
        // only when license options exist and explicitly disallow editing officials.
        if (newOfficials.Length is not 0
            && _licenseOptions?.AllowEditingOfficials == false
            && _officials
                .ToArray()
                .Where((t, i) => t.CheckIfExtendedInfoWasChanged(newOfficials[i]))
                .Any())
        {
            throw ErrorCode
                .CannotEditOfficialDetailedInfo
                .Exception(Resources.CannotEditOfficialDetailedInfo);
        }

        PublishEvent(new OfficialsUpdatedEventDtoV2(Id, newOfficials?.Select(x => x.ToDto()).ToArray()));
    }

    /// <summary>
    /// Publishes only when the rules differ from the current ones.
    /// </summary>
    internal void UpdateGameRules(GameRules newGameRules)
    {
        CheckCanUpdateSetupInfo();

        if (GameRules == newGameRules)
        {
            return;
        }

        PublishEvent(new GameRulesUpdatedEventDto { GameRules = newGameRules.ToDto() });
    }

    internal void UpdateOperatingMode(OperatingMode newOperatingMode)
    {
        CheckCanUpdateSetupInfo();

        if (newOperatingMode != _operatingMode)
        {
            PublishEvent(new OperatingModeUpdatedEventDto(Id, newOperatingMode.ToDto()));
        }
    }

    /// <summary>
    /// Publishes at most while _licenseOptionsEventProduced is false; otherwise the call is
    /// ignored.
    /// </summary>
    internal void SetLicenseOptions(LicenseOptionsDto options)
    {
        if (_licenseOptionsEventProduced is false)
        {
            PublishEvent(new LicenseOptionsSetEventDto(Id, options));
        }
    }

    /// <summary>
    /// Statisticians can change only in PreGame, and an event is published only when the set
    /// differs by the != comparison.
    /// </summary>
    internal void UpdateStatisticians(ReadOnlySet<Statistician> newStatisticians)
    {
        if (MatchState != MatchState.PreGame)
        {
            throw ErrorCode
                .CannotUpdateStatisticiansAfterSetupIsComplete
                .Exception(Resources.CannotUpdateStatisticiansAfterSetupIsComplete);
        }

        if (newStatisticians != _statisticians)
        {
            PublishEvent(new StatisticiansUpdatedEventDto(Id, newStatisticians.Select(x => x.ToDto())));
        }
    }

    /// <summary>
    /// Publishes a clear event, allowed only before the match leaves PreGame.
    /// </summary>
    internal void CleanFixture()
    {
        if (MatchState != MatchState.PreGame)
        {
            throw ErrorCode
                .CannotCleanFixtureDataAfterSetupIsComplete
                .Exception(Resources.CannotCleanFixtureDataAfterSetupIsComplete);
        }

        PublishEvent(new FixtureClearedEventDto(Id));
    }

    /// <summary>
    /// Moves top-level actions to the target action. Lookup failures from the indexer become
    /// GameActionNotFound naming the missing id. An empty id array is a no-op.
    /// </summary>
    internal void MoveGameActions(int[] gameActionIds, int targetId, bool movedByUser = true)
    {
        if (gameActionIds.Length == 0)
        {
            return;
        }

        try
        {
            _ = _gameActions[targetId];
        }
        catch (Exception)
        {
            throw ErrorCode
                .GameActionNotFound
                .Exception(message: string.Format(Resources.GameActionWithTargetNotFound, targetId));
        }

        var gameActions = new List<GameAction>();

        foreach (var actionId in gameActionIds)
        {
            try
            {
                var a = _gameActions[actionId];
                // Actions that have a parent are skipped, not moved.
                if (a.GetParent() is not null)
                {
                    continue;
                }

                gameActions.Add(a);

                // A foul's linked foul is moved along with it.
                if (a is Foul { LinkedFoul: not null } fa)
                {
                    gameActions.Add(fa.LinkedFoul);
                }
            }
            catch (Exception)
            {
                throw ErrorCode
                    .GameActionNotFound
                    .Exception(message: string.Format(Resources.GameActionNotFound, actionId));
            }
        }

        if (GameRuleset.Game.IsGameTimeRequired)
        {
            // The first collected action's rounded time is the reference. If every action was
            // skipped the list is empty, the check passes, and an event with no ids is published.
            var firstMovedActionTimeRounded = gameActions.FirstOrDefault()?.GameTime.InGameTime?.RoundedForMoving();
            var movedActionsAreOnTheSameTime = gameActions.TrueForAll(c => c.GameTime.InGameTime?.RoundedForMoving() == firstMovedActionTimeRounded);

            if (!movedActionsAreOnTheSameTime)
            {
                throw ErrorCode.NotAllActionsAreOnSameTime.Exception(Resources.NotAllActionsAreOnSameTime);
            }
        }

        PublishEvent(new GameActionsMovedEventDto(Id, targetId, gameActions.Select(s => s.Id).ToArray(), movedByUser));
    }

    /// <summary>
    /// Null means no change, and a sequence identical to the current comments publishes nothing.
    /// </summary>
    internal void UpdateComments(string[]? updatedComments)
    {
        if (updatedComments == null || _comments.SequenceEqual(updatedComments))
        {
            return;
        }

        PublishEvent(new CommentsUpdatedEventDto
        {
            Comments = updatedComments
        });
    }

    /// <summary>
    /// The action must implement IGameActionWithLocation. An unchanged location publishes nothing.
    /// </summary>
    internal void SetGameActionFieldLocation(int actionId, CourtLocation location)
    {
        if (GetGameAction(actionId) is not IGameActionWithLocation action)
        {
            throw ErrorCode.ActionDoesNotSupportLocation.Exception(Resources.ActionDoesNotSupportLocation);
        }

        if (action.Location == location)
        {
            return;
        }

        PublishEvent(new GameActionFieldLocationModifiedEventDto(Id, actionId, location.ToDto()));
    }

    /// <summary>
    /// Allowed only for completed matches. Skipped when the latest post-game edits event is also
    /// the latest event overall, meaning nothing happened since that event.
    /// </summary>
    internal void ConfirmPostGameEdits(int flaggedActionsCount)
    {
        if (MatchState != MatchState.Completed)
        {
            throw ErrorCode.CannotConfirmPostGameEditsForNotCompletedMatch.Exception();
        }

        if (_lastPostGameEditsEventSeqNo.HasValue && _lastPostGameEditsEventSeqNo.Value == _lastEventSequenceNo)
        {
            return;
        }

        PublishEvent(new PostGameEditsConfirmedEventDto(Id, flaggedActionsCount));
    }

    /// <summary>
    /// Only actions implementing IGameActionTimeEdit take the new clock time; others are left
    /// unchanged without error.
    /// </summary>
    void ApplyEvent(GameActionTimeModifiedEventDto @event)
    {
        if (_gameActions[@event.GameActionId] is IGameActionTimeEdit gameActionTimeEdit)
        {
            gameActionTimeEdit.SetGameClockTime(@event.GameClockTime);
        }
    }
}
