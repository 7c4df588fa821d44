/*
 * Keeps the IsInjured flags of the shared team setup in step with the injury and recovery records
 * on game actions. Before injured players are confirmed, a sub-out records an injury item and
 * flags the player, and a sub-in removes the item and clears the flag. After confirmation, a
 * sub-in fills the item's player in and records the incoming player as recovered if flagged, and a
 * sub-out reverses that. The public void methods raise a team-player update only when some flag
 * actually changed.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services
{
    public class InjuryService
    {
        private readonly ISharedActionAggregator _sharedActionAggregator;

        public InjuryService(ISharedActionAggregator sharedActionAggregator)
        {
            _sharedActionAggregator = sharedActionAggregator;
        }

        /// <summary>
        /// Records subIn as recovered on any recoverable action and clears its injured flag. The
        /// update is raised only when the player was injured and not yet recorded.
        /// </summary>
        public void UpdateRecoveredPlayer(VolleyballEvent @event, IPlayerRecoverableAction action, TeamPlayer subIn)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);
            var player = GetPlayer(sharedValue, subIn);

            if (UpdateAddedSubstitutedPlayerInForInjuredPlayer(player, action, subIn))
            {
                _sharedActionAggregator.GameSetupEvents.RaiseTeamPlayersUpdated(@event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOnePlayers, sharedValue.Setup.TeamTwoPlayers);
            }
        }

        /// <summary>
        /// Reverses a recovery. If subOut is recorded as recovered on this action and is not
        /// flagged injured now, the record is dropped and the flag is set again.
        /// </summary>
        public void UpdateRemovedRecoveredPlayer(VolleyballEvent @event, IPlayerRecoverableAction action, TeamPlayer subOut)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);
            var player = GetPlayer(sharedValue, subOut);

            if (UpdateRemovedSubstitutedPlayerInForInjuredPlayerStatus(player, action, subOut))
            {
                _sharedActionAggregator.GameSetupEvents.RaiseTeamPlayersUpdated(@event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOnePlayers, sharedValue.Setup.TeamTwoPlayers);
            }
        }

        /// <summary>
        /// Changes the logged action in place and returns it. The player must exist in its team's
        /// setup, since First throws InvalidOperationException otherwise.
        /// </summary>
        public InjuryAction HandleInjuryWhenSubstitutedOut(string fixtureId, Guid actionId, SubstitutionPlayer subOut)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(fixtureId);
            var action = sharedValue.ActionLog.GetGameAction<InjuryAction>(actionId);
            var player = GetPlayer(sharedValue, subOut.TeamPlayer);

            // Unconfirmed: the player leaving is recorded as injured. Confirmed: the same sub-out
            // instead undoes the player in on the item with this SubstitutionItemId.
            if (!action.AreInjuredPlayersConfirmed)
            {
                AddInjuredPlayer(action, subOut);
                UpdateInjuredPlayerStatus(player);
            }
            else
            {
                RemoveSubstitutedPlayerInForInjuredPlayer(action, subOut);
                UpdateRemovedSubstitutedPlayerInForInjuredPlayerStatus(player, action, subOut.TeamPlayer);
            }

            return action;
        }

        public InjuryAction HandleInjuryWhenSubstitutedIn(string fixtureId, Guid actionId, SubstitutionPlayer subIn)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(fixtureId);
            var action = sharedValue.ActionLog.GetGameAction<InjuryAction>(actionId);
            // The injury item must already exist under the substitution's item id, which an
            // earlier sub-out created; First throws otherwise.
            var existingInjury = action.Injuries.First(x => x.Id == subIn.SubstitutionItemId);
            var player = GetPlayer(sharedValue, subIn.TeamPlayer);

            if (!action.AreInjuredPlayersConfirmed)
            {
                RemoveInjuredPlayer(action, existingInjury);
                UpdateRemovedInjuredPlayerStatus(player);
            }
            else
            {
                // Setting PlayerInId makes the item count toward InjuryAction's substitution
                // totals unless the player in equals the player out. The bool result is ignored
                // because the handler raises the team update anyway.
                AddSubstitutedPlayerInForInjuredPlayer(existingInjury, subIn.TeamPlayer);
                UpdateAddedSubstitutedPlayerInForInjuredPlayer(player, action, subIn.TeamPlayer);
            }

            return action;
        }

        public void UpdateWhenInjuryDeleted(VolleyballEvent @event, InjuryAction action)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);
            var anyPlayerUpdated = false;

            // Every injured player is cleared. Recoveries of players injured elsewhere are then
            // undone by the call below, so those players end up injured again.
            foreach (var injury in action.Injuries)
            {
                var player = GetPlayer(sharedValue, new TeamPlayer(injury.TeamId, injury.PlayerOutId));
                // The |= is not short-circuiting, so every player is still cleared after the first
                // one has set the flag.
                anyPlayerUpdated |= UpdateRemovedInjuredPlayerStatus(player);
            }

            if (anyPlayerUpdated)
            {
                _sharedActionAggregator.GameSetupEvents.RaiseTeamPlayersUpdated(@event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOnePlayers, sharedValue.Setup.TeamTwoPlayers);
            }

            UpdateWhenPlayerRecoverableActionDeleted(@event, action);
        }

        public void UpdateWhenPlayerRecoverableActionDeleted(VolleyballEvent @event, IPlayerRecoverableAction action)
        {
            // With no recoveries, this returns before the shared value is looked up and raises no
            // update.
            if (action.RecoveredPlayers.Count == 0)
            {
                return;
            }

            var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);
            var anyPlayerUpdated = false;

            if (action is InjuryAction injuryAction)
            {
                foreach (var teamPlayer in injuryAction.RecoveredPlayers)
                {
                    // For an injury action, players injured in this same action are left
                    // cleared. Only a recovery of a player injured elsewhere is re-flagged.
                    if (injuryAction.Injuries.FirstOrDefault(x => x.TeamId == teamPlayer.TeamId && x.PlayerOutId == teamPlayer.PlayerId) == null)
                    {
                        var player = GetPlayer(sharedValue, teamPlayer);
                        anyPlayerUpdated |= UpdateInjuredPlayerStatus(player);
                    }
                }
            }
            else
            {
                foreach (var teamPlayer in action.RecoveredPlayers)
                {
                    var player = GetPlayer(sharedValue, teamPlayer);
                    anyPlayerUpdated |= UpdateInjuredPlayerStatus(player);
                }
            }

            if (anyPlayerUpdated)
            {
                _sharedActionAggregator.GameSetupEvents.RaiseTeamPlayersUpdated(@event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOnePlayers, sharedValue.Setup.TeamTwoPlayers);
            }
        }

        /// <summary>
        /// Finds a player by id in the team's setup array. First throws InvalidOperationException
        /// if the id is absent, so every caller needs a player known to the setup.
        /// </summary>
        private Player GetPlayer(ISharedActionValue sharedValue, TeamPlayer teamPlayer)
        {
            return GetTeamPlayers(sharedValue, teamPlayer.TeamId).First(x => x.Id == teamPlayer.PlayerId);
        }

        private Player[] GetTeamPlayers(ISharedActionValue sharedValue, TeamId teamId)
        {
            return teamId == TeamId.TeamOne ? sharedValue.Setup.TeamOnePlayers : sharedValue.Setup.TeamTwoPlayers;
        }

        private void AddInjuredPlayer(InjuryAction action, SubstitutionPlayer subOut)
        {
            // The injury item reuses the substitution's item id, which later sub-in and sub-out
            // events match on. PlayerInId is not set here.
            var substitutionItem = new SubstitutionItem(subOut.SubstitutionItemId, subOut.TeamPlayer.TeamId)
            {
                PlayerOutId = subOut.TeamPlayer.PlayerId
            };
            action.Injuries.Add(substitutionItem);
        }

        private void RemoveInjuredPlayer(InjuryAction action, SubstitutionItem substitutionItem)
        {
            action.Injuries.Remove(substitutionItem);
        }

        private void AddSubstitutedPlayerInForInjuredPlayer(SubstitutionItem substitutionItem, TeamPlayer subIn)
        {
            substitutionItem.PlayerInId = subIn.PlayerId;
        }

        private void RemoveSubstitutedPlayerInForInjuredPlayer(InjuryAction action, SubstitutionPlayer subOut)
        {
            // Clearing PlayerInId returns the item to the no-player-in case, which counts as a
            // substitution only while the player out is on court.
            action.Injuries.First(x => x.Id == subOut.SubstitutionItemId).PlayerInId = null;
        }

        /// <summary>
        /// Returns true only when the flag changes, so callers can raise one update after several
        /// players. An already injured player is left as is and gives false.
        /// </summary>
        private bool UpdateInjuredPlayerStatus(Player player)
        {
            if (player.IsInjured)
            {
                return false;
            }

            player.IsInjured = true;

            return true;
        }

        /// <summary>
        /// Mirror of the method above: returns true only when a set flag is cleared.
        /// </summary>
        private bool UpdateRemovedInjuredPlayerStatus(Player player)
        {
            if (!player.IsInjured)
            {
                return false;
            }

            player.IsInjured = false;

            return true;
        }

        /// <summary>
        /// Checks for a duplicate first, then the flag. Example: injured player 7 substituted in is
        /// added to RecoveredPlayers and unflagged, and a second call for 7 returns false.
        /// </summary>
        private bool UpdateAddedSubstitutedPlayerInForInjuredPlayer(Player player, IPlayerRecoverableAction action, TeamPlayer subIn)
        {
            if (action.RecoveredPlayers.FirstOrDefault(tp => tp.TeamId == subIn.TeamId && tp.PlayerId == subIn.PlayerId) != null)
            {
                return false;
            }

            if (!player.IsInjured)
            {
                return false;
            }

            action.RecoveredPlayers.Add(subIn);
            UpdateRemovedInjuredPlayerStatus(player);

            return true;
        }

        /// <summary>
        /// Only undoes a recovery this action recorded whose flag is still cleared. If the player
        /// was flagged injured again meanwhile, the record is kept and the method returns false.
        /// </summary>
        private bool UpdateRemovedSubstitutedPlayerInForInjuredPlayerStatus(Player player, IPlayerRecoverableAction action, TeamPlayer subOut)
        {
            var recoveredPlayer = action.RecoveredPlayers.FirstOrDefault(tp => tp.TeamId == subOut.TeamId && tp.PlayerId == subOut.PlayerId);

            if (recoveredPlayer == null)
            {
                return false;
            }

            if (player.IsInjured)
            {
                return false;
            }

            action.RecoveredPlayers.Remove(recoveredPlayer);
            UpdateInjuredPlayerStatus(player);

            return true;
        }
    }
}
