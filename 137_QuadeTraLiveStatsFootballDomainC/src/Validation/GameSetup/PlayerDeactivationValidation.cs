/*
 * Blocks an update-players command that would deactivate a player who already appears in the
 * fixture's action log. For each team it takes the fixture team's currently active player ids and
 * keeps those the command does not mark active. Each action that implements IContainsPlayer is
 * then asked whether it involves any of those players for that team.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup
{
    class PlayerDeactivationValidation : ICommandValidation<UpdatePlayersCommand>
    {
        public void Validate(UpdatePlayersCommand command, Fixture fixture)
        {
            ValidateDeactivatedPlayersHasNoActionsRegistered(fixture.TeamOne, command.TeamOnePlayers, fixture.ActionLog);
            ValidateDeactivatedPlayersHasNoActionsRegistered(fixture.TeamTwo, command.TeamTwoPlayers, fixture.ActionLog);
        }

        private static void ValidateDeactivatedPlayersHasNoActionsRegistered(Domain.Team team, IEnumerable<Player> newTeamPlayers, IEnumerable<GameAction> gameActions)
        {
            // Only ids the command marks active are kept, so a currently active player left out of
            // the command entirely also counts as deactivated.
            ISet<int> newActivePlayers = new HashSet<int>(newTeamPlayers.Where(p => p.IsActive).Select(p => p.Id));
            int[] deactivatedPlayers = team.ActivePlayers.Where(pId => !newActivePlayers.Contains(pId)).ToArray();

            // With nobody deactivated, the action log is not scanned at all.
            if (deactivatedPlayers.Length == 0)
            {
                return;
            }

            bool anyPlayerActionFound = gameActions
                .OfType<IContainsPlayer>()
                .Any(a => deactivatedPlayers.Any(p => a.ContainsPlayer(team.Id, p)));

            if (anyPlayerActionFound)
            {
                throw ErrorCodes.Setup.StaffMemberOrPlayerHasRegisteredActions.Exception(Resources.Fixture_ValidateCanChangePlayers_Cannot_deactivate_player_with_game_actions_registered);
            }
        }
    }
}
