/*
 * Hands the players of an update-players command to PlayersValidation as Setup.Player values,
 * translating each team's command players with CommandTranslator.Translate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Players
{
    class UpdatePlayersCommandPlayers : ICommandHasPlayers<UpdatePlayersCommand>
    {
        public IEnumerable<Setup.Player> GetTeamOnePlayers(UpdatePlayersCommand command, Fixture fixture)
        {
            return TranslatePlayers(command.TeamOnePlayers);
        }

        public IEnumerable<Setup.Player> GetTeamTwoPlayers(UpdatePlayersCommand command, Fixture fixture)
        {
            return TranslatePlayers(command.TeamTwoPlayers);
        }

        private static IEnumerable<Setup.Player> TranslatePlayers(IEnumerable<Commands.Setup.Player>? teamPlayers)
        {
            // A null team list becomes an empty array rather than null, and ToArray runs the
            // translation once, so callers can enumerate the result repeatedly.
            IEnumerable<Setup.Player> players = teamPlayers?.Select(CommandTranslator.Translate).ToArray()
                ?? Array.Empty<Setup.Player>();
            return players;
        }
    }
}
