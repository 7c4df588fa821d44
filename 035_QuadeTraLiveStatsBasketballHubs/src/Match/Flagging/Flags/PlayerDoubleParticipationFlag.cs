/*
 * Marks participation entries that list a player who was already taking part according to the
 * previous participation entry, or according to the starting line-ups when there is no earlier
 * entry. The pass starts at the changed container, or at the first participation container after a
 * changed period start, and walks forward so each entry is compared with the one before it. The
 * previous entry is carried through the loop as shared state. Repeated players are resolved to
 * roster entries and passed to one helper, which chooses a single-player or multi-player flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags
{
    public sealed class PlayerDoubleParticipationFlag : FlagBase, IFlag
    {
        public void FlagContainers(ActionContainerViewModel flagsChangedFrom, MatchContext matchContext, ISet<int> updatedContainerIds)
        {
            ParticipationContainerViewModel? participationContainer = null;

            if (flagsChangedFrom is ParticipationContainerViewModel participationContainerViewModel) {
                participationContainer = participationContainerViewModel;
            }
            else if (flagsChangedFrom is PeriodStartContainerViewModel ) {
                // A period start has no participation of its own, so the first participation
                // container at or after it is used.
                participationContainer = matchContext.ActionsLog.EnumerateFrom(flagsChangedFrom.Id)
                    .OfType<ParticipationContainerViewModel>()
                    .FirstOrDefault();
            }

            // Nothing is flagged when no participation container is found or when it holds no
            // participation data.
            if (participationContainer?.Participation == null) {
                return;
            }

            var starter = matchContext.TeamOne.Players.Where(player => player.IsStarter).Select(x => x.Id).ToArray();
            var starter2 = matchContext.TeamTwo.Players.Where(player => player.IsStarter).Select(x => x.Id).ToArray();

            // The nearest earlier participation container; the Id filter keeps the starting
            // container itself out of the result.
            var prevParticipationContainer = matchContext.ActionsLog.ReverseEnumerateFrom(participationContainer.Id).Where(x=>x.Id!=participationContainer.Id).OfType<ParticipationContainerViewModel>().FirstOrDefault();
            foreach (ParticipationContainerViewModel container in matchContext.ActionsLog.EnumerateFrom(flagsChangedFrom.Id).OfType<ParticipationContainerViewModel>()) {
                if (container.Participation == null) {
                    continue;
                }

                // Repeats are ids in the previous entry's total participants (or the starters)
                // that appear again in this entry: previous {4, 7} and current {7, 9} gives player
                // 7. Each id must exist in the roster, or First throws.
                PlayerViewModel[] team1Starters = (prevParticipationContainer?.Team1TotalParticipantsAfter ?? starter).Where(id => container.Participation.Team1Players.Contains(id))
                    .Select(id => matchContext.TeamOne.Players.First(p => p.Id == id))
                    .ToArray();
                PlayerViewModel[] team2Starters = (prevParticipationContainer?.Team2TotalParticipantsAfter ?? starter2).Where(id => container.Participation.Team2Players.Contains(id))
                    .Select(id => matchContext.TeamTwo.Players.First(p => p.Id == id))
                    .ToArray();

                FlagTeamDoubleParticipants(container.Participation, updatedContainerIds, team1Starters.Concat(team2Starters).ToArray());

                // Each entry becomes the baseline for the next one.
                prevParticipationContainer = container;
            }
        }

        /// <summary>
        /// One repeat gets a flag with that player's shirt number and name, while zero or several
        /// repeats use the multi-player flag. The toggle is on only when at least one repeat
        /// exists.
        /// </summary>
        private static void FlagTeamDoubleParticipants(ActionViewModel action, ISet<int> updatedContainerIds, PlayerViewModel[] doubleParticipants)
        {
            FlagViewModel flag;
            if (doubleParticipants.Length == 1) {
                var player = doubleParticipants[0];
                flag = FlagViewModel.PlayerDoubleParticipation($"#{player.ShirtNumber}", player.FullName);
            }
            else {
                flag = FlagViewModel.PlayersDoubleParticipation(doubleParticipants);
            }

            ToggleActionFlags(action, doubleParticipants.Length > 0, flag, updatedContainerIds);
        }
    }
}
