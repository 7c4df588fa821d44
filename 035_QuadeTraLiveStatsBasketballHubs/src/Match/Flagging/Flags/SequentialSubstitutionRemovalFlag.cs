/*
 * Flags substitution entries that undo part of a substitution logged just before them for the same
 * team at the same game time. Every substitution container in the log is rechecked, newest first,
 * no matter where the change began. For each one, the loop walks back through the directly
 * preceding substitution containers and collects the shirt numbers of reversed players. It then
 * clears stale flags and sets one flag, naming the team and those shirt numbers, on the master
 * action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Substitution;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags
{
    public sealed class SequentialSubstitutionRemovalFlag : FlagBase, IFlag
    {
        public void FlagContainers(ActionContainerViewModel flagsChangedFrom, MatchContext matchContext, ISet<int> updatedContainerIds)
        {
            foreach (var currentContainer in matchContext.ActionsLog.ReverseEnumerate().OfType<SubstitutionsContainerViewModel>()) {
                SubstitutionsContainerViewModel scontainer = currentContainer;
                var players = new List<string>();
                var team = scontainer.Team == TeamIdDto.Team1 ? matchContext.TeamOne.Scoreboard.Name : matchContext.TeamTwo.Scoreboard.Name;
                // The walk goes on while the previous game-action container is a substitution, and
                // each earlier container is compared with currentContainer, not with the step's
                // scontainer.
                while (matchContext.ActionsLog.GetPreviousContainer<GameActionContainerViewModel>(scontainer.Id) is SubstitutionsContainerViewModel previousSub) {
                    players.AddRange(AggregateSequentialPlayers(currentContainer, previousSub));
                    scontainer = previousSub;
                }

                var sequentialPlayers = players.Distinct().ToArray();
                ClearContainerFlags(currentContainer, sequentialPlayers, updatedContainerIds);

                if (sequentialPlayers.Length > 0) {
                    ToggleActionFlags(currentContainer.GetMasterAction(), true, FlagViewModel.SequentialSubstitutionRemoval(team, sequentialPlayers), updatedContainerIds);
                }
            }
        }

        private static void ClearContainerFlags(SubstitutionsContainerViewModel container, string[] playerShirtNumbers, ISet<int> updatedContainerIds)
        {
            // Turns off this flag type on actions whose message lacks any of the current shirt
            // numbers, or on every such action when none were found, so a flag that still holds is
            // left in place.
            container.GetActions()
                .Where(a => a.Flags?.Any(f => f.Type == GameActionFlagDto.SequentialSubstitutionRemoval && (playerShirtNumbers.Length == 0 || playerShirtNumbers.Any(id => !f.Message.Contains(id)))) == true)
                .ForEach(a => ToggleActionFlags(a, false, FlagViewModel.SequentialSubstitutionRemoval(string.Empty, Array.Empty<string>()), updatedContainerIds));
        }

        private static string[] AggregateSequentialPlayers(SubstitutionsContainerViewModel currentSub, SubstitutionsContainerViewModel previousSub)
        {
            // Only substitutions at the same game time for the same team count as sequential.
            if (previousSub.GameTime != currentSub.GameTime || previousSub.Team != currentSub.Team) {
                return Array.Empty<string>();
            }

            var allPlayers = currentSub.SubsIn.ToList();
            allPlayers.AddRange(currentSub.SubsOut);
            // outChange holds players taken off earlier and brought back now, and inChange holds
            // players brought on earlier and taken off now; both must be non-empty.
            var outChange = previousSub.SubsOut.Select(x => x.Player.Id).Intersect(currentSub.SubsIn.Select(x => x.Player.Id)).ToArray();
            var inChange = previousSub.SubsIn.Select(x => x.Player.Id).Intersect(currentSub.SubsOut.Select(x => x.Player.Id)).ToArray();
            if (outChange.Length == 0 || inChange.Length == 0) {
                return Array.Empty<string>();
            }

            // The smaller set is returned, with ties going to outChange: previous out 5 in 8 and
            // current in 5 out 8 gives {5} and {8}, so player 5's shirt number is returned, looked
            // up among this substitution's players.
            return (outChange.Length > inChange.Length ? inChange : outChange).Select(p => allPlayers.Single(x => x.Player.Id == p).Player.ShirtNumber.ToString()).ToArray();
        }
    }
}
