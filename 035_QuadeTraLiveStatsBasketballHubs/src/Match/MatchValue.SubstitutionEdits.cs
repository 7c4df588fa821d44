/*
 * Applies edits to substitution groups in the match's action log and keeps each substitution
 * container's on-court player lists consistent, and also records timeouts. Both public edit entry
 * points find containers in `_actionsLog` by group id and team, then pass them to
 * `HandleSubstitutionsEditInternal`, which modifies, deletes and adds substitutions and removes or
 * re-announces the container. Afterwards the on-court lists are rebuilt. Legacy containers take
 * theirs from the previous container or the starting five through
 * `SetPlayersOnCourtForLegacySubstitutions`, while non-legacy containers store lists the caller
 * supplied. Each edit ends by recalculating the legacy lists and then
 * `RecalculateSubstitutionFlags`, so downstream flags see the updated lists.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Substitution;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

public sealed partial class MatchValue : AggregatedValueBase, IDisposable
{
    /// <summary>
    /// Edits one team's container in a substitution group, then rebuilds its on-court lists from
    /// the state before it. The legacy recalculation later re-walks the whole log so that
    /// containers after this one pick up the change.
    /// </summary>
    public void EditSubstitutionGroup(
        Guid substitutionGroupId,
        GameActionTimeInfoDto gameActionTime,
        TeamIdDto teamId,
        PlayerSubstitutionDto[] modifiedSubstitutions,
        PlayerSubstitutionDto[] addedSubstitutions,
        int[] deletedSubstitutionIds)
    {
        var targetSubstitutionContainer = _actionsLog.GetContainer<SubstitutionsContainerViewModel>(item => item.SubstitutionGroupId == substitutionGroupId && item.Team == teamId);

        // Walks backwards from the target to find the nearest earlier substitution container of a
        // different group. Containers of the same group (the opponent's half) are skipped because
        // they describe the same moment, not the state before it.
        var previousSubstitution = _actionsLog.ReverseEnumerateFrom(targetSubstitutionContainer.Id)
            .OfType<SubstitutionsContainerViewModel>()
            .FirstOrDefault(s => s.SubstitutionGroupId != substitutionGroupId);
        // Captured before the edit changes the time, so `RaiseContainerMoveIfNeeded` can compare
        // the old position with the new one.
        var originalTime = targetSubstitutionContainer.GameTime.PeriodTimeInMilliseconds;

        HandleSubstitutionsEditInternal(
            gameActionTime: gameActionTime,
            teamId: teamId,
            modifiedSubstitutions: modifiedSubstitutions,
            addedSubstitutions: addedSubstitutions,
            deletedSubstitutionIds: deletedSubstitutionIds,
            container: targetSubstitutionContainer,
            originalTime: originalTime);

        // With no earlier substitution, the "before" lineup is the team's starting five, taken as
        // player ids.
        var team1Before = previousSubstitution?.Team1PlayersOnCourt ?? _actionsLog.FindContainer<StartingFiveContainerViewModel>(c => c.Team == TeamIdDto.Team1).Starters
            .Select(p => p.Id).ToArray();
        var team2Before = previousSubstitution?.Team2PlayersOnCourt ?? _actionsLog.FindContainer<StartingFiveContainerViewModel>(c => c.Team == TeamIdDto.Team2).Starters
            .Select(p => p.Id).ToArray();
        // Runs after the internal edit, so the added and deleted substitutions are reflected in
        // the recomputed lineup.
        SetPlayersOnCourtForLegacySubstitutions(targetSubstitutionContainer, team1Before, team2Before);

        // The container is announced only if it still holds substitutions and belongs to a real
        // team.
        if (!targetSubstitutionContainer.IsEmpty() && targetSubstitutionContainer.Team != TeamIdDto.Unspecified)
        {
            RaiseContainerUpdated(targetSubstitutionContainer);
        }

        RecalculateLegacySubstitutionContainersPlayersOnCourt();
        RecalculateSubstitutionFlags();
    }

    /// <summary>
    /// Replays every substitution container in log order, carrying a running lineup per team. Each
    /// legacy container gets its lists from the lineup that precedes it. Example: Team1 starters
    /// {1,2,3,4,5}, and a legacy Team1 container swaps 5 for 6, so the running Team1 lineup becomes
    /// {1,2,3,4,6} while Team2 stays at its starters.
    /// </summary>
    private void RecalculateLegacySubstitutionContainersPlayersOnCourt()
    {
        if (IsRebootstrapping)
        {
            return;
        }

        // Nothing is recalculated before the match state is set or once it is completed.
        if (MatchState.In(default(MatchStateDto), MatchStateDto.Completed))
        {
            return;
        }

        // Skips the full walk when no container is legacy, because non-legacy lists are never
        // rewritten here.
        var hasLegacySubstitutions = _actionsLog.Enumerate().OfType<SubstitutionsContainerViewModel>().Any(s => s.IsLegacyContainer);
        if (!hasLegacySubstitutions)
        {
            return;
        }

        // The starting fives seed the running lineups for containers that come before any other
        // substitution.
        long[] team1Starters = _actionsLog.FindContainer<StartingFiveContainerViewModel>(c => c.Team == TeamIdDto.Team1).Starters.Select(p => p.Id).ToArray();
        long[] team2Starters = _actionsLog.FindContainer<StartingFiveContainerViewModel>(c => c.Team == TeamIdDto.Team2).Starters.Select(p => p.Id).ToArray();

        long[] playersAfterTeam1 = team1Starters;
        long[] playersAfterTeam2 = team2Starters;

        foreach (var substitution in _actionsLog.Enumerate().OfType<SubstitutionsContainerViewModel>())
        {
            if (substitution.IsLegacyContainer)
            {
                SetPlayersOnCourtForLegacySubstitutions(substitution, playersAfterTeam1, playersAfterTeam2);
            }
            else
            {
                // A non-legacy container holds explicit lists, so both running lineups are reset
                // to them and nothing is recomputed for it.
                playersAfterTeam1 = substitution.Team1PlayersOnCourt;
                playersAfterTeam2 = substitution.Team2PlayersOnCourt;
                continue;
            }

            // After a legacy container, only its own team's running lineup advances. A container
            // with any other team value leaves both lineups unchanged.
            switch (substitution.Team)
            {
                case TeamIdDto.Team1:
                    playersAfterTeam1 = substitution.Team1PlayersOnCourt;
                    break;
                case TeamIdDto.Team2:
                    playersAfterTeam2 = substitution.Team2PlayersOnCourt;
                    break;
            }
        }
    }


    /// <summary>
    /// Computes the container's own team lineup by applying its substitutions to the "before" list,
    /// stores both the ids and the matching player view models, and then aligns it with the
    /// opponent container of the same group. After this, both halves of a group hold the same two
    /// team lists. A container whose team is neither Team1 nor Team2 is left untouched.
    /// </summary>
    private void SetPlayersOnCourtForLegacySubstitutions(SubstitutionsContainerViewModel container,
        long[] playersOnCourtBeforeTeam1,
        long[] playersOnCourtBeforeTeam2)
    {
        // This is the other team's container in the same substitution group, if one exists.
        var teamOtherContainer = _actionsLog.GetContainer<SubstitutionsContainerViewModel>(s => s.SubstitutionGroupId == container.SubstitutionGroupId && s.Team == container.Team.Opponent());
        if (container.Team == TeamIdDto.Team1)
        {
            var team1Players = container.GetPlayersOnCourtAfterSubstitution(playersOnCourtBeforeTeam1);
            var team1PlayersViewModel = GetTeamPlayers(container.Team, team1Players);

            container.PlayersOnCourt = team1PlayersViewModel;
            container.Team1PlayersOnCourt = team1Players;

            // The opponent container receives this team's new lineup, and this container adopts
            // the opponent's current lineup, so the pair agree.
            if (teamOtherContainer != null)
            {
                teamOtherContainer.Team1PlayersOnCourt = team1Players;
                container.Team2PlayersOnCourt = teamOtherContainer.Team2PlayersOnCourt;
            }
            else
            {
                // With no opponent container in the group, the other team's lineup carries over
                // unchanged from before.
                container.Team2PlayersOnCourt = playersOnCourtBeforeTeam2;
            }
        }
        else if (container.Team == TeamIdDto.Team2)
        {
            var team2Players = container.GetPlayersOnCourtAfterSubstitution(playersOnCourtBeforeTeam2);
            var team2PlayersViewModel = GetTeamPlayers(container.Team, team2Players);

            container.PlayersOnCourt = team2PlayersViewModel;
            container.Team2PlayersOnCourt = team2Players;

            if (teamOtherContainer != null)
            {
                teamOtherContainer.Team2PlayersOnCourt = team2Players;
                container.Team1PlayersOnCourt = teamOtherContainer.Team1PlayersOnCourt;
            }
            else
            {
                container.Team1PlayersOnCourt = playersOnCourtBeforeTeam1;
            }
        }
    }

    /// <summary>
    /// Applies changes in a fixed order: modify, then delete, then add. Deletions therefore act on
    /// ids present before this call's additions. Any null array is skipped.
    /// </summary>
    private void HandleSubstitutionsEditInternal(
        GameActionTimeInfoDto gameActionTime,
        TeamIdDto teamId,
        PlayerSubstitutionDto[] modifiedSubstitutions,
        PlayerSubstitutionDto[] addedSubstitutions,
        int[] deletedSubstitutionIds,
        SubstitutionsContainerViewModel container,
        int? originalTime)
    {
        InGameTimeViewModel gameActionTimeHubViewModel = gameActionTime.ToHubInGameTime();

        if (modifiedSubstitutions != null)
        {
            foreach (var substitutionDto in modifiedSubstitutions)
            {
                var editedSubstitution = container.GetSubstitution(substitutionDto.SubstitutionId);
                // Modified substitutions take the new time and player, but their substitution type
                // is kept.
                editedSubstitution.InGameTime = gameActionTimeHubViewModel;
                editedSubstitution.Player = GetPlayer(teamId, substitutionDto.PlayerId);
            }
        }

        if (deletedSubstitutionIds != null)
        {
            foreach (var deletedSubstitutionId in deletedSubstitutionIds)
            {
                var deletedSubstitution = container.GetSubstitution(deletedSubstitutionId);
                container.RemoveAction(deletedSubstitution);
            }
        }

        if (addedSubstitutions != null)
        {
            foreach (var substitutionDto in addedSubstitutions)
            {
                PlayerViewModel player = GetPlayer(teamId, substitutionDto.PlayerId);
                var newSubstitution = container.AddSubstitution(substitutionDto.SubstitutionId, gameActionTimeHubViewModel, player, substitutionDto.Type);

                // Each new substitution is also registered as a game action, in addition to being
                // placed in the container.
                AddGameAction(newSubstitution);
            }
        }

        if (container.IsEmpty())
        {
            // A container left with no substitutions is removed from the log instead of being
            // updated.
            _actionsLog.RemoveContainer(container, true);
        }
        else
        {
            RaiseContainerUpdated(container);
            // A null original time disables the move check. Callers that changed the time pass the
            // previous value, so the container can be repositioned.
            if (originalTime != null)
            {
                RaiseContainerMoveIfNeeded(originalTime.Value, container);
            }
        }
    }

    /// <summary>
    /// Edits both teams' containers of a group using lineups supplied by the caller. Every
    /// container touched here becomes non-legacy, so later recalculation treats these lists as
    /// fixed baselines. Substitutions are only added or deleted here; existing ones are retimed,
    /// not reassigned.
    /// </summary>
    public void EditSubstitutions(
        Guid substitutionGroupId,
        GameActionTimeInfoDto gameActionTime,
        PlayerSubstitutionDto[] team1AddedSubstitutions,
        PlayerSubstitutionDto[] team2AddedSubstitutions,
        int[] team1DeletedSubstitutionIds,
        int[] team2DeletedSubstitutionIds,
        long[] team1PlayersOnCourt,
        long[] team2PlayersOnCourt)
    {
        var team1SubstitutionContainer = _actionsLog.GetContainer<SubstitutionsContainerViewModel>(item => item.SubstitutionGroupId == substitutionGroupId && item.Team == TeamIdDto.Team1);
        var team2SubstitutionContainer = _actionsLog.GetContainer<SubstitutionsContainerViewModel>(item => item.SubstitutionGroupId == substitutionGroupId && item.Team == TeamIdDto.Team2);

        // Both existing containers receive the caller's full lineups. A missing container is
        // skipped by the helper.
        UpdateSubstitutionContainerPlayersOnCourt(team1SubstitutionContainer, team1PlayersOnCourt, team2PlayersOnCourt);
        UpdateSubstitutionContainerPlayersOnCourt(team2SubstitutionContainer, team1PlayersOnCourt, team2PlayersOnCourt);

        // Existence is recorded before any container is created. Only pre-existing containers go
        // through the edit path below, because newly created ones already contain their additions.
        var isTeam1Container = team1SubstitutionContainer != null;
        var isTeam2Container = team2SubstitutionContainer != null;

        if (team1SubstitutionContainer == null && team1AddedSubstitutions.Any())
        {
            team1SubstitutionContainer = CreateSubstitutionsContainerViewModel(gameActionTime, TeamIdDto.Team1, substitutionGroupId, team1AddedSubstitutions, team1PlayersOnCourt, team1PlayersOnCourt, team2PlayersOnCourt);
            team1SubstitutionContainer.IsLegacyContainer = false;
            // A new Team1 container is placed directly after the Team2 container of the same
            // group, keeping the pair adjacent in the log.
            _actionsLog.InsertContainer(team1SubstitutionContainer, new RelativePosition(team2SubstitutionContainer.Id, RelativeOrder.After));
        }

        if (team2SubstitutionContainer == null && team2AddedSubstitutions.Any())
        {
            team2SubstitutionContainer = CreateSubstitutionsContainerViewModel(gameActionTime, TeamIdDto.Team2, substitutionGroupId, team2AddedSubstitutions, team2PlayersOnCourt, team1PlayersOnCourt, team2PlayersOnCourt);
            team2SubstitutionContainer.IsLegacyContainer = false;
            // A new Team2 container is placed directly after the Team1 container of the same
            // group, keeping the pair adjacent in the log.
            _actionsLog.InsertContainer(team2SubstitutionContainer, new RelativePosition(team1SubstitutionContainer.Id, RelativeOrder.After));
        }

        // The time is read from a container that existed before this edit (one created above
        // already holds the new time) and before any edit changes it, so a move can be detected
        // afterwards.
        var originalTime = (isTeam1Container ? team1SubstitutionContainer : team2SubstitutionContainer).GameTime.PeriodTimeInMilliseconds;

        if (isTeam1Container)
        {
            // The displayed lineup is the team roster filtered to the caller's ids, so ids not on
            // the roster are dropped.
            PlayerViewModel[] team1PlayersOnCourtAfter = GetTeamPlayers(TeamIdDto.Team1).Where(p => p.Id.In(team1PlayersOnCourt)).ToArray();
            team1SubstitutionContainer.PlayersOnCourt = team1PlayersOnCourtAfter;
            // All existing substitutions are retimed first. The modified list is passed empty
            // because the time change has already been applied to them.
            team1SubstitutionContainer.SetActionTimeForAllSubstitutions(gameActionTime.ToHubInGameTime());
            HandleSubstitutionsEditInternal(gameActionTime, TeamIdDto.Team1, [], team1AddedSubstitutions, team1DeletedSubstitutionIds, team1SubstitutionContainer, originalTime);
            team1SubstitutionContainer.IsLegacyContainer = false;
        }

        if (isTeam2Container)
        {
            PlayerViewModel[] team2PlayersOnCourtAfter = GetTeamPlayers(TeamIdDto.Team2).Where(p => p.Id.In(team2PlayersOnCourt)).ToArray();
            team2SubstitutionContainer.PlayersOnCourt = team2PlayersOnCourtAfter;
            team2SubstitutionContainer.SetActionTimeForAllSubstitutions(gameActionTime.ToHubInGameTime());
            HandleSubstitutionsEditInternal(gameActionTime, TeamIdDto.Team2, [], team2AddedSubstitutions, team2DeletedSubstitutionIds, team2SubstitutionContainer, originalTime);
            team2SubstitutionContainer.IsLegacyContainer = false;
        }

        // The players-on-court state is refreshed before the legacy containers are re-derived and
        // the flags are recalculated.
        UpdatePlayersOnCourt();
        RecalculateLegacySubstitutionContainersPlayersOnCourt();
        RecalculateSubstitutionFlags();
    }

    /// <summary>
    /// Overwrites both team lists on a container. A null container is ignored, so callers can pass
    /// results of lookups that found nothing.
    /// </summary>
    private static void UpdateSubstitutionContainerPlayersOnCourt(SubstitutionsContainerViewModel container, long[] team1PlayersOnCourt, long[] team2PlayersOnCourt)
    {
        if (container == null)
        {
            return;
        }
        container.Team1PlayersOnCourt = team1PlayersOnCourt;
        container.Team2PlayersOnCourt = team2PlayersOnCourt;
    }

    /// <summary>
    /// Builds a legacy container whose lineups are derived from the previous substitution rather
    /// than supplied. A null `previousSubstitution` means the starting fives are used.
    /// </summary>
    private SubstitutionsContainerViewModel CreateLegacySubstitutionsContainerViewModel(GameActionTimeInfoDto gameActionTime, TeamIdDto teamId,
        Guid substitutionGroupId,
        PlayerSubstitutionDto[] playerSubstitutions, SubstitutionsContainerViewModel previousSubstitution)
    {
        ArgumentNullException.ThrowIfNull(gameActionTime);
        // At least one substitution is required to build a container.
        Guard.ArgumentNotEmpty(playerSubstitutions, nameof(playerSubstitutions));

        InGameTimeViewModel gameActionTimeHubViewModel = gameActionTime.ToHubInGameTime();

        SubstitutionsContainerViewModel substitutionsContainerViewModel = new SubstitutionsContainerViewModel(substitutionGroupId)
        {
            IsLegacyContainer = true
        };

        foreach (PlayerSubstitutionDto substitutionDto in playerSubstitutions)
        {
            var player = GetPlayer(teamId, substitutionDto.PlayerId);
            var substitution = substitutionsContainerViewModel.AddSubstitution(substitutionDto.SubstitutionId, gameActionTimeHubViewModel, player, substitutionDto.Type);

            AddGameAction(substitution);
        }

        var playersOnCourtBeforeTeam1 = previousSubstitution?.Team1PlayersOnCourt ?? _actionsLog.FindContainer<StartingFiveContainerViewModel>(c => c.Team == TeamIdDto.Team1).Starters
            .Select(p => p.Id).ToArray();
        var playersOnCourtBeforeTeam2 = previousSubstitution?.Team2PlayersOnCourt ?? _actionsLog.FindContainer<StartingFiveContainerViewModel>(c => c.Team == TeamIdDto.Team2).Starters
            .Select(p => p.Id).ToArray();

        SetPlayersOnCourtForLegacySubstitutions(substitutionsContainerViewModel, playersOnCourtBeforeTeam1, playersOnCourtBeforeTeam2);

        return substitutionsContainerViewModel;
    }

    /// <summary>
    /// Returns the team's roster entries whose id is in `playerIds`, in roster order. Ids that
    /// match no roster player produce no entry.
    /// </summary>
    private PlayerViewModel[] GetTeamPlayers(TeamIdDto teamId, long[] playerIds)
    {
        return GetTeam(teamId).Players.Where(p => p.Id.In(playerIds.ToArray())).ToArray();
    }

    /// <summary>
    /// Builds a non-legacy container whose lineups come from the caller. `playersOnCourt` drives
    /// the displayed view models, while the two team id lists are stored exactly as given.
    /// </summary>
    private SubstitutionsContainerViewModel CreateSubstitutionsContainerViewModel(
        GameActionTimeInfoDto gameActionTime,
        TeamIdDto teamId,
        Guid substitutionGroupId,
        PlayerSubstitutionDto[] playerSubstitutions,
        long[] playersOnCourt, long[] team1PlayersOnCourt, long[] team2PlayersOnCourt)
    {
        ArgumentNullException.ThrowIfNull(gameActionTime);
        Guard.ArgumentNotEmpty(playerSubstitutions, nameof(playerSubstitutions));

        InGameTimeViewModel gameActionTimeHubViewModel = gameActionTime.ToHubInGameTime();

        SubstitutionsContainerViewModel substitutionsContainerViewModel = new SubstitutionsContainerViewModel(substitutionGroupId)
        {
            IsLegacyContainer = false
        };

        var playersBefore = GetTeamPlayers(teamId).ToArray();

        foreach (PlayerSubstitutionDto substitutionDto in playerSubstitutions)
        {
            var player = GetPlayer(teamId, substitutionDto.PlayerId);
            var substitution = substitutionsContainerViewModel.AddSubstitution(substitutionDto.SubstitutionId, gameActionTimeHubViewModel, player, substitutionDto.Type);

            AddGameAction(substitution);
        }

        // Only roster players listed in `playersOnCourt` are kept. Example: roster {1..12} with
        // ids {1,2,3,4,6} yields those five players.
        var playersAfter = playersBefore.Where(p => p.Id.In(playersOnCourt)).ToArray();
        substitutionsContainerViewModel.PlayersOnCourt = playersAfter;
        substitutionsContainerViewModel.Team1PlayersOnCourt = team1PlayersOnCourt;
        substitutionsContainerViewModel.Team2PlayersOnCourt = team2PlayersOnCourt;

        return substitutionsContainerViewModel;
    }

    /// <summary>
    /// Sets `IsOnCourt` for every roster player of the team, turning it off for anyone not in
    /// `playerOnCourtIds`, then publishes the roster. No event is raised when `Events` is null.
    /// </summary>
    public void ChangePlayersOnCourt(TeamIdDto teamId, long[] playerOnCourtIds)
    {
        foreach (var player in GetTeamPlayers(teamId))
        {
            player.IsOnCourt = playerOnCourtIds.Contains(player.Id);
        }

        Events?.RaisePlayersUpdated(teamId, GetTeamPlayers(teamId).ToArray());
    }

    /// <summary>
    /// Logs the timeout as a game action and marks the match as in progress. It then feeds the
    /// timeouts calculator, telling it whether the timeout falls in the final two minutes, and
    /// refreshes and announces the scoreboards from the calculator.
    /// </summary>
    public void AddTimeout(int timeoutId, GameActionTimeInfoDto actionTime, ActionSubtypeDto timeoutType, TeamIdDto teamId)
    {
        var newTimeout = new TimeOutViewModel(timeoutId, actionTime.ToHubInGameTime(), timeoutType.ToHubTimeOutType(), teamId);
        AddGameAction(newTimeout);
        _gameMessagesManager.SetMatchInProgress(Events);

        // The calculator takes its own timeout record, built from the period number, the overtime
        // flag and the game time.
        var timeout = new QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts.Timeout(timeoutId, teamId,
            new QuadeTra.LiveStats.Basketball.Aggregators.Common.Period(actionTime.Period.Number, actionTime.Period.IsOvertime),
            actionTime.GameTime, timeoutType);
        _timeoutsCalculator.AddTimeout(timeout, IsInFinalTwoMinutes());
        UpdateScoreboardsFromTimeoutsCalculator();
        RaiseScoreBoardsChanged();
    }
}
