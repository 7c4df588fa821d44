using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Substitution;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags;

public sealed class InvalidSubstitutionFlag : FlagBase
{
    private readonly PlayersOnCourtReadModelAggregator _playersOnCourtReadModelAggregator;

    public InvalidSubstitutionFlag(PlayersOnCourtReadModelAggregator playersOnCourtReadModelAggregator)
    {
        _playersOnCourtReadModelAggregator = playersOnCourtReadModelAggregator;
    }

    /// <summary>
    /// The whole log is rescanned on each call, since a change to any substitution alters the
    /// players on court for every later group.
    /// </summary>
    public void FlagContainers(MatchContext matchContext, ISet<int> updatedContainerIds)
    {
        var substitutionGroups = matchContext.ActionsLog.Enumerate().OfType<SubstitutionsContainerViewModel>()
            .GroupBy(c => c.SubstitutionGroupId);

        foreach (var substitutionGroup in substitutionGroups)
        {
            // Each group holds at most one container per team that is used here; Team1 is read as
            // this team and Team2 as the opponent.
            var substitutionsThisTeam = substitutionGroup.FirstOrDefault(g => g.Team == TeamIdDto.Team1);
            var substitutionsOpponentTeam = substitutionGroup.FirstOrDefault(g => g.Team == TeamIdDto.Team2);

            // The lineup before the group is read at the first action of the first container, so
            // both teams are compared against the same moment.
            var substitutionGroupActions = substitutionGroup.First().GetActions().ToArray();
            var firstSubstitutionAction = substitutionGroupActions.First();
            // An action that already carries flags is preferred, so later toggles update that
            // action rather than adding a second flagged one.
            var firstSubstitutionActionWithFlags =
                Array.Find(substitutionGroupActions, s => s.Flags is not null && s.Flags.Length > 0);

            var playersOnCourtBeforeSub =
                _playersOnCourtReadModelAggregator.GetPlayersOnCourt(matchContext.FixtureId,
                    firstSubstitutionAction.Id);

            if (substitutionsThisTeam is not null)
            {
                var substitutionActionsThisTeam =
                    substitutionsThisTeam.GetActions().OfType<SubstitutionViewModel>().ToArray();

                //if you are not flagged with the opposition, you are no longer flagged with the opposition,
                //and we therefore need to clear the opposition team's flag
                if (substitutionsOpponentTeam is not null)
                    foreach (var action in substitutionActionsThisTeam)
                        ToggleActionFlags(action, false,
                            FlagViewModel.MissingSubstitutionsOpponentTeam(Array.Empty<string>(), string.Empty),
                            updatedContainerIds);

                HandleExpectedAndActualPlayersOnCourt(matchContext, updatedContainerIds, substitutionsThisTeam,
                    substitutionActionsThisTeam, playersOnCourtBeforeSub);
            }

            if (substitutionsOpponentTeam is not null)
            {
                var substitutionActionsOpponentTeam =
                    substitutionsOpponentTeam.GetActions().OfType<SubstitutionViewModel>().ToArray();

                //if you are not flagged with the opposition, you are no longer flagged with the opposition, and we
                //therefore need to clear the opposition team's flag
                if (substitutionsThisTeam is not null)
                    foreach (var action in substitutionActionsOpponentTeam)
                        ToggleActionFlags(action, false,
                            FlagViewModel.MissingSubstitutionsOpponentTeam(Array.Empty<string>(), string.Empty),
                            updatedContainerIds);

                HandleExpectedAndActualPlayersOnCourt(matchContext, updatedContainerIds, substitutionsOpponentTeam,
                    substitutionActionsOpponentTeam, playersOnCourtBeforeSub);
            }

            //if the substitution is only recorded for away, check home
            if (substitutionsThisTeam is null && substitutionsOpponentTeam is not null)
            {
                var playersOnCourtAfterSub = substitutionsOpponentTeam.Team1PlayersOnCourt;

                HandleNotExistingSubstitutions(matchContext, updatedContainerIds, playersOnCourtBeforeSub,
                    playersOnCourtAfterSub, firstSubstitutionActionWithFlags ?? firstSubstitutionAction,
                    TeamIdDto.Team1);
            }

            //if the substitution is only recorded for home, check away
            if (substitutionsOpponentTeam is null && substitutionsThisTeam is not null)
            {
                var playersOnCourtAfterSub = substitutionsThisTeam.Team2PlayersOnCourt;

                HandleNotExistingSubstitutions(matchContext, updatedContainerIds, playersOnCourtBeforeSub,
                    playersOnCourtAfterSub, firstSubstitutionActionWithFlags ?? firstSubstitutionAction,
                    TeamIdDto.Team2);
            }
        }
    }

    /// <summary>
    /// Any player who appears on one side of the before and after lineups but not the other means
    /// that team changed without a recorded substitution.
    /// </summary>
    private static void HandleNotExistingSubstitutions(MatchContext matchContext,
        ISet<int> updatedContainerIds,
        PlayersOnCourt playersOnCourtBeforeSub,
        long[] playersOnCourtAfterSub,
        ActionViewModel subToFlag,
        TeamIdDto teamId)
    {
        var beforeSub = playersOnCourtBeforeSub[teamId];
        var playersAddedToCourt = playersOnCourtAfterSub.Except(beforeSub).ToArray();
        var playersRemovedFromCourt = beforeSub.Except(playersOnCourtAfterSub).ToArray();
        // Before {1,2,3,4,5} and after {1,2,3,4,6} give removed [5] and added [6], so the list is
        // [5,6] and the action is flagged.
        var playersMissedASub = JoinCollections(
                playersRemovedFromCourt, playersAddedToCourt)
            .ToArray();

        var teamPlayers = GetTeamPlayers(teamId, matchContext);

        // An id with no matching player yields a null shirt number rather than being dropped.
        var shirtNumberOfPlayersThatMissedTheSub = playersMissedASub.Select(pId => teamPlayers.FirstOrDefault(p => p.Id == pId)?.ShirtNumber);

        // An empty list clears the flag, so a corrected lineup removes an earlier warning.
        ToggleActionFlags(subToFlag, playersMissedASub.Length != 0, FlagViewModel.MissingSubstitutionsOpponentTeam(new List<string>(shirtNumberOfPlayersThatMissedTheSub).ToArray(), GetTeamName(teamId, matchContext)), updatedContainerIds);
    }

    /// <summary>
    /// Rebuilds the lineup before the substitution from the client's lineup after it, then compares
    /// that with the server's lineup before the group.
    /// </summary>
    private static void HandleExpectedAndActualPlayersOnCourt(MatchContext matchContext,
        ISet<int> updatedContainerIds,
        SubstitutionsContainerViewModel substitutionGroup,
        SubstitutionViewModel[] subs,
        PlayersOnCourt playersOnCourtBeforeSub)
    {
        //What the client believes should be the players on court after the substitution
        var playersOnCourtAfterSub = new List<long>(substitutionGroup.PlayersOnCourt.Select(p => p.Id));

        //players added to the court
        var ins = subs.Where(sub => sub.IsOut == false);

        //players to be removed from the court
        var outs = subs.Where(sub => sub.IsOut);

        var firstSubstitutionActionWithFlags = Array.Find(subs, s => s.Flags is not null && s.Flags.Length > 0);

        // Adding the outs and then removing the ins undoes the substitution. After {1,2,3,4,6},
        // out 5 and in 6 give {1,2,3,4,5}, which matches the lineup before and needs no flag.
        playersOnCourtAfterSub
            .AddRange(outs.Select(s => s.Player.Id)); //we expect these players to still be on court

        //*correct what the client says should be added to the court* players already on court should not be
        //added, as they are not moving anywhere. If they are added, it is a client side issue.
        playersOnCourtAfterSub = playersOnCourtAfterSub
            .Except(ins.Select(s => s.Player.Id))
            .OrderBy(pId => pId).ToList();

        //what players should be on the court vs what the client thinks regarding who needs to be subbed
        var playersExpectedToBeSubbed =
            playersOnCourtAfterSub.Except(playersOnCourtBeforeSub[substitutionGroup.Team]);

        //this is what we really expected from the client, who needed to be subbed
        var neededSubs = JoinCollections(
                playersOnCourtBeforeSub[substitutionGroup.Team].Except(playersOnCourtAfterSub),
                playersExpectedToBeSubbed)
            .ToArray();

        var teamPlayers = GetTeamPlayers(substitutionGroup.Team, matchContext);
        var playersThatMissedTheSubShirtNumbers =
            neededSubs.Select(pId => teamPlayers.FirstOrDefault(p => p.Id == pId)?.ShirtNumber);

        var subToFlag = firstSubstitutionActionWithFlags ?? subs[0];

        ToggleActionFlags(subToFlag, neededSubs.Length != 0,
            FlagViewModel.MissingSubstitutionsSameTeam(
                new List<string>(playersThatMissedTheSubShirtNumbers).ToArray(), GetTeamName(substitutionGroup.Team, matchContext)), updatedContainerIds);
    }
    
    private static PlayerViewModel[] GetTeamPlayers(TeamIdDto team, MatchContext matchContext)
    {
        // Any value other than Team1 is treated as Team2.
        return team == TeamIdDto.Team1 ? matchContext.TeamOne.Players.ToArray() : matchContext.TeamTwo.Players.ToArray();
    }
    
    private static string GetTeamName(TeamIdDto team, MatchContext matchContext)
    {
        return team == TeamIdDto.Team1 ? matchContext.TeamOne.Scoreboard.Name : matchContext.TeamTwo.Scoreboard.Name;
    }
    
    private static List<long> JoinCollections(IEnumerable<long> collection1, IEnumerable<long> collection2)
    {
        var joinedCollection = new List<long>();
        joinedCollection.AddRange(collection1);
        joinedCollection.AddRange(collection2);
        return joinedCollection;
    }
}
