/*
 * Flags actions by players who are neither starters nor listed as taking part in the latest
 * participation container before the action. The nearest participation container before the
 * changed container seeds the check, and each participation container met while walking forward
 * replaces it, so later actions are compared with the newest line-up.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags
{
    public sealed class PlayerNotParticipatingFlag : FlagBase, IFlag
    {
        public void FlagContainers(ActionContainerViewModel flagsChangedFrom, MatchContext matchContext, ISet<int> updatedContainerIds)
        {
            var lastPeriodStart = GetPreviousParticipationContainer(flagsChangedFrom.Id, matchContext);
            var actions = matchContext.ActionsLog.EnumerateFrom(flagsChangedFrom.Id).OfType<GameActionContainerViewModel>().SelectMany(c => c.GetActions()).ToArray();
            var starter = matchContext.TeamOne.Players.Where(player => player.IsStarter).Select(x => x.Id).ToArray();
            var starter2 = matchContext.TeamTwo.Players.Where(player => player.IsStarter).Select(x => x.Id).ToArray();

            foreach (var action in actions) {
                if (action.Container is ParticipationContainerViewModel container) {
                    // Actions that belong to a participation container only move the baseline and
                    // are never flagged.
                    lastPeriodStart = container;
                    continue;
                }
                
                if (action.Player == null) {
                    // For an action without a player, any flag of this type is turned off, with
                    // empty text.
                    ToggleActionFlags(action, false, FlagViewModel.PlayerNotParticipating(string.Empty, string.Empty),updatedContainerIds);
                    continue;
                }
                
                var playerIsStarter = action.Player.TeamId == TeamIdDto.Team1 ? starter.Contains(action.Player.Id) : starter2.Contains(action.Player.Id);
                // Team1 uses the first total-participants list and every other team id uses the
                // second; when there is no earlier participation container, only starters are
                // accepted.
                bool playerCamesInOnTheFlyWithSub = action.Player.TeamId != TeamIdDto.Team1 ? lastPeriodStart?.Team2TotalParticipantsAfter.Contains(action.Player.Id) == true
                                                  : lastPeriodStart?.Team1TotalParticipantsAfter.Contains(action.Player.Id) == true;
                ToggleActionFlags(action, !playerIsStarter && !playerCamesInOnTheFlyWithSub, FlagViewModel.PlayerNotParticipating(action.Player.ShirtNumber, action.Player.FullName),updatedContainerIds);
            }
        }

        private static ParticipationContainerViewModel? GetPreviousParticipationContainer(int fromId, MatchContext matchContext)
        {
            // Walks backwards from fromId, leaving out fromId itself, and returns the first
            // participation container, or null when there is none.
            return matchContext.ActionsLog.ReverseEnumerateFrom(fromId)
                .Where(x => x.Id != fromId).OfType<ParticipationContainerViewModel>().FirstOrDefault();
        }
    }
}
