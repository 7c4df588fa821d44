/*
 * Edits a group of substitution game actions and toggles its user flag. EditSubstitutions checks a
 * requested pair of on-court lineups and compares them with the lineup in force before the group,
 * which is the previous group's result or the starting five. From that comparison it works out
 * which In/Out substitutions to delete and which to add, then publishes
 * SubstitutionsEditedEventDto unless nothing changed. The ApplyEvent handler for that event
 * retimes the group, inserts and removes substitutions, drops an emptied group and recomputes who
 * is on court.
 */
using System.Runtime.CompilerServices;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain;

public sealed partial class Fixture
{
    internal void EditSubstitutions(Guid substitutionGroupId, ClockTime clockTime, long[] team1PlayersOnCourt,
        long[] team2PlayersOnCourt)
    {
        // A missing game time is rejected only when the ruleset demands one; otherwise
        // clockTime.GameTime may be null.
        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(clockTime.GameTime);
        }

        // Each team must end with 2 to 5 players on court, and this is checked before any event is
        // published.
        if (team1PlayersOnCourt.Length > 5 || team2PlayersOnCourt.Length > 5)
        {
            throw ErrorCode.SubstitutionResultsInTooManyPlayersOnCourt.Exception();
        }

        if (team1PlayersOnCourt.Length < 2 || team2PlayersOnCourt.Length < 2)
        {
            throw ErrorCode.SubstitutionResultsInTooFewPlayersOnCourt.Exception();
        }

        var subs = _gameActions.OfType<Substitution>().Where(item => item.GroupId == substitutionGroupId).ToArray();
        if (subs.Length == 0)
        {
            throw ErrorCode.SubstitutionGroupNotFound.Exception();
        }

        long[] oldPlayersOnCourtTeam1;
        long[] oldPlayersOnCourtTeam2;

        // The comparison baseline is the lineup before this group, not the group's own stored
        // lineup, so the group's substitutions always describe a change from that baseline.
        var previousGroup = _substitutionGroups.Previous(substitutionGroupId);
        if (previousGroup != null)
        {
            oldPlayersOnCourtTeam1 = previousGroup.Team1PlayersOnCourt;
            oldPlayersOnCourtTeam2 = previousGroup.Team2PlayersOnCourt;
        }
        else
        {
            oldPlayersOnCourtTeam1 = Team1.GetStartingFive().ToArray();
            oldPlayersOnCourtTeam2 = Team2.GetStartingFive().ToArray();
        }

        // This comparison is used twice: to decide on a move event and to stop the edit from being
        // treated as a no-op when only the clock changed.
        var isGameClockChanged = clockTime.GameTime != subs.First().GameTime.InGameTime;

        if (GameRuleset.Game.ActionsWithGameTimeAutomaticOrderingEnabled)
        {
            var firstSubstitution = subs.First();

            var shouldPublishMoveEvent = false;
            // By default the target is the primary action before the group, and a move event is
            // published only when a retimed position resolves to a different action.
            GameAction targetFirstSubstitution = _gameActions.PreviousPrimary(firstSubstitution);
            if (isGameClockChanged)
            {
                // The boolean tells GetPreviousForMoving whether the new clock value is greater
                // than the old one, and the group size is passed so the whole group moves as one
                // block.
                var previousForMoving = _gameActions.GetPreviousForMoving(firstSubstitution.Id,
                    new GameTime(firstSubstitution.GameTime.Period, clockTime.GameTime, clockTime.ActualTimeUtc),
                    clockTime.GameTime > firstSubstitution.GameTime.InGameTime, subs.Length);

                if (previousForMoving != null && previousForMoving.Id != targetFirstSubstitution.Id)
                {
                    shouldPublishMoveEvent = true;
                    targetFirstSubstitution = previousForMoving;
                }
            }

            if (shouldPublishMoveEvent)
            {
                PublishEvent(new GameActionsMovedEventDto(Id, targetFirstSubstitution!.Id, subs.Select(s => s.Id)
                    .ToArray(),
                    false
                ));
            }
        }

        var team1Subs = subs.Where(item => item.Team.Id == TeamIdDto.Team1).ToArray();
        var team2Subs = subs.Where(item => item.Team.Id == TeamIdDto.Team2).ToArray();

        var team1InSubstitutions = team1Subs.Where(item => item.Action == SubstitutionTypeDto.In).ToArray();
        var team2InSubstitutions = team2Subs.Where(item => item.Action == SubstitutionTypeDto.In).ToArray();

        var team1OutSubstitutions = team1Subs.Where(item => item.Action == SubstitutionTypeDto.Out).ToArray();
        var team2OutSubstitutions = team2Subs.Where(item => item.Action == SubstitutionTypeDto.Out).ToArray();

        // Example: old {1,2,3,4,5} and requested {1,2,3,4,6} give enter {6} and leave {5}.
        var playersToEnterTheCourtTeam1 = team1PlayersOnCourt.Except(oldPlayersOnCourtTeam1).ToArray();
        var playersToEnterTheCourtTeam2 = team2PlayersOnCourt.Except(oldPlayersOnCourtTeam2).ToArray();

        var playersToLeaveCourtTeam1 = oldPlayersOnCourtTeam1.Except(team1PlayersOnCourt).ToArray();
        var playersToLeaveCourtTeam2 = oldPlayersOnCourtTeam2.Except(team2PlayersOnCourt).ToArray();

        // An existing In is deleted when its player is no longer entering. Example: the group
        // holds In 7 and Out 5, and the request now enters 6. In 7 is deleted, Out 5 is kept and
        // In 6 is added below.
        var team1InSubToDelete =
            team1InSubstitutions.Where(sub => sub.PlayerId!.Value.NotIn(playersToEnterTheCourtTeam1));
        var team2InSubToDelete =
            team2InSubstitutions.Where(sub => sub.PlayerId!.Value.NotIn(playersToEnterTheCourtTeam2));
        var team1OutSubToDelete =
            team1OutSubstitutions.Where(sub => sub.PlayerId!.Value.NotIn(playersToLeaveCourtTeam1));
        var team2OutSubToDelete =
            team2OutSubstitutions.Where(sub => sub.PlayerId!.Value.NotIn(playersToLeaveCourtTeam2));

        // New In actions are created only for entering players who do not already have one in the
        // group, so unchanged substitutions keep their ids.
        var addedPlayersInTeam1 =
            playersToEnterTheCourtTeam1.Where(pId =>
                pId.NotIn(team1InSubstitutions.Select(sub => sub.PlayerId!.Value).ToArray()));
        var addedPlayersInTeam2 =
            playersToEnterTheCourtTeam2.Where(pId =>
                pId.NotIn(team2InSubstitutions.Select(sub => sub.PlayerId!.Value).ToArray()));
        var addedPlayersOutTeam1 =
            playersToLeaveCourtTeam1.Where(pId =>
                pId.NotIn(team1OutSubstitutions.Select(sub => sub.PlayerId!.Value).ToArray()));
        var addedPlayersOutTeam2 =
            playersToLeaveCourtTeam2.Where(pId =>
                pId.NotIn(team2OutSubstitutions.Select(sub => sub.PlayerId!.Value).ToArray()));

        var deletedSubIds = team1InSubToDelete.Select(sub => sub.Id).ToList();
        deletedSubIds.AddRange(team1OutSubToDelete.Select(sub => sub.Id));

        // NextActionNo runs once per created DTO when the query is enumerated. Team 1 Outs are
        // numbered first, then team 1 Ins, then team 2 in the same order.
        var team1AddedSubstitutions = addedPlayersOutTeam1
            .Select(pId => new
                PlayerSubstitutionDto(NextActionNo(), SubstitutionTypeDto.Out, pId))
            .ToList();
        team1AddedSubstitutions.AddRange(addedPlayersInTeam1
            .Select(pId => new
                PlayerSubstitutionDto(NextActionNo(), SubstitutionTypeDto.In, pId)));

        var deletedSubIdsTeam2 = team2InSubToDelete.Select(sub => sub.Id).ToList();
        deletedSubIdsTeam2.AddRange(team2OutSubToDelete.Select(sub => sub.Id));
        var team2AddedSubstitutions = addedPlayersOutTeam2
            .Select(pId => new
                PlayerSubstitutionDto(NextActionNo(), SubstitutionTypeDto.Out, pId))
            .ToList();
        team2AddedSubstitutions.AddRange(addedPlayersInTeam2
            .Select(pId => new
                PlayerSubstitutionDto(NextActionNo(), SubstitutionTypeDto.In, pId)));

        var actionTimeInfo = subs.First().Period.GetActionTime(clockTime);
        var substitutionGroup = _substitutionGroups[substitutionGroupId];
        // Except only detects players in the request who are missing from the group's stored
        // lineup.
        var isTeam1OnCourtPlayerChanged = team1PlayersOnCourt.Except(substitutionGroup.Team1PlayersOnCourt).Any();
        var isTeam2OnCourtPlayerChanged = team2PlayersOnCourt.Except(substitutionGroup.Team2PlayersOnCourt).Any();

        // When nothing is added or deleted, the lineups show no new players and the clock is the
        // same, the call returns without publishing anything.
        if (team1AddedSubstitutions.Count == 0 && team2AddedSubstitutions.Count == 0 &&
            deletedSubIds.Count == 0 && deletedSubIdsTeam2.Count == 0 && !isTeam1OnCourtPlayerChanged &&
            !isTeam2OnCourtPlayerChanged && !isGameClockChanged)
        {
            return;
        }

        PublishEvent(new SubstitutionsEditedEventDto
        {
            SubstitutionGroupId = substitutionGroupId,
            GameTime = actionTimeInfo,
            Team1AddedSubstitutions = team1AddedSubstitutions.ToArray(),
            Team1PlayersOnCourt = team1PlayersOnCourt,
            Team1DeletedSubstitutionIds = deletedSubIds.ToArray(),
            Team2AddedSubstitutions = team2AddedSubstitutions.ToArray(),
            Team2PlayersOnCourt = team2PlayersOnCourt,
            Team2DeletedSubstitutionIds = deletedSubIdsTeam2.ToArray()
        });
    }

    /// <summary>
    /// Does nothing if the group has no substitutions. When flagging, only the first substitution
    /// gets the User flag, and only if none already has it; when unflagging, every flagged one is
    /// cleared.
    /// </summary>
    internal void HandleSubstitutionUserFlag(Guid substitutionGroupId, bool shouldFlag)
    {
        var subs = _gameActions.OfType<Substitution>().Where(item => item.GroupId == substitutionGroupId).ToArray();

        if (subs.Length == 0)
        {
            return;
        }

        // This query is lazy, but it is enumerated before any flag changes in each branch.
        var substitutionsWithUserFlag = subs.Where(s => s.IsFlagSet(GameActionFlagDto.User));

        // 1 substitution per sub group should have the flag set, all others should have it unset
        if (shouldFlag)
        {
            if (substitutionsWithUserFlag.Any())
            {
                return;
            }

            FlagGameAction(subs.First().Id, GameActionFlagDto.User);
        }
        else
        {
            foreach (var sub in substitutionsWithUserFlag)
            {
                UnflagGameAction(sub.Id, GameActionFlagDto.User);
            }
        }
    }

    /// <summary>
    /// Throws InvalidOperationException if the group no longer has any substitutions, because the
    /// first one supplies the period.
    /// </summary>
    private void ApplyEvent(SubstitutionsEditedEventDto @event)
    {
        var subs = _gameActions.OfType<Substitution>().Where(item => item.GroupId == @event.SubstitutionGroupId)
            .ToArray();
        var firstSub = subs.FirstOrDefault();
        if (firstSub == null)
        {
            throw new InvalidOperationException(
                string.Format(Resources.SubstitutionGroupWithSpecifiedGroupIdNotFound,
                    (object)@event.SubstitutionGroupId)
            );
        }

        // Keeps the period of the group's first substitution and replaces only its clock value
        // with the event's.
        var gameTime = firstSub.GameTime.SetGameClockTime(@event.GameTime.GameTime);

        var substitutionGroup =
            _substitutionGroups[@event.SubstitutionGroupId];

        substitutionGroup.SetPlayersOnCourt(TeamIdDto.Team1, @event.Team1PlayersOnCourt);
        substitutionGroup.SetPlayersOnCourt(TeamIdDto.Team2, @event.Team2PlayersOnCourt);
        // Once a group's lineups come from an edit, it is no longer a legacy group, so the legacy
        // recalculation below leaves it alone.
        substitutionGroup.IsLegacyGroup = false;

        foreach (var sub in subs)
        {
            sub.SetGameClockTime(gameTime.InGameTime);
        }

        // Additions run before removals because HandleSubstitutionsEditGameActions needs an
        // existing substitution in the group as its anchor. Removing first could empty the group
        // and make Last throw.
        HandleSubstitutionsEditGameActions(Team1, gameTime, @event.SubstitutionGroupId,
            @event.Team1AddedSubstitutions);
        HandleSubstitutionsEditGameActions(Team2, gameTime, @event.SubstitutionGroupId,
            @event.Team2AddedSubstitutions);

        RemoveSubstitutions(@event.Team1DeletedSubstitutionIds);
        RemoveSubstitutions(@event.Team2DeletedSubstitutionIds);

        // If every substitution in the group was deleted, the group record is dropped as well.
        var deletedActions = _gameActions.OfType<Substitution>()
            .Where(item => item.GroupId == @event.SubstitutionGroupId).ToArray();
        if (deletedActions.Any() == false)
        {
            _substitutionGroups.Remove(@event.SubstitutionGroupId);
        }

        // Lineups are recomputed after the action list has changed, so they reflect the edited
        // group and the removals.
        SetLatestPlayersOnCourt();

        RecalculatePlayersOnCourtForLegacySubGroups();
    }

    private void RemoveSubstitutions(IEnumerable<int> subs)
    {
        foreach (var subId in subs)
        {
            _gameActions.Remove(subId);
        }
    }

    private void HandleSubstitutionsEditGameActions(Team team, GameTime gameTime, Guid groupId,
        IEnumerable<PlayerSubstitutionDto> addedSubs)
    {
        // New actions are anchored after the team's last substitution in the group, or after the
        // group's last substitution when that team has none. Last throws if the group is empty.
        var lastSubInGroup = _gameActions.OfType<Substitution>()
                                 .LastOrDefault(s => s.GroupId == groupId && s.Team.Id == team.Id) ??
                             _gameActions.OfType<Substitution>().Last(s => s.GroupId == groupId);

        foreach (var addedSub in addedSubs)
        {
            var newAction =
                Substitution.CreateSubstitution(addedSub, groupId, team, gameTime);
            // Moving the anchor to each new action keeps the added substitutions in the order they
            // were given, with Outs before Ins.
            _gameActions.AddAfter(lastSubInGroup.Id, newAction);
            lastSubInGroup = newAction;
        }
    }
}
