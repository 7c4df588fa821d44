/*
 * Supplies, per team, the starting players a formation update would yield. The command's formation
 * is translated to the domain model and passed to that team's TryUpdateStarters, and its out value
 * is returned.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Setup;
using Player = QuadeTra.LiveStats.Football.Domain.Setup.Player;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Formations
{
    internal class UpdateTeamFormationCommandPlayers : ICommandHasPlayers<UpdateTeamFormationsCommand>
    {
        public IEnumerable<Player> GetTeamOnePlayers(UpdateTeamFormationsCommand command, Fixture fixture)
        {
            // The Try result is discarded, so the returned starters are whatever the out value
            // holds, even when the update is refused.
            fixture.TeamOne.TryUpdateStarters(CommandTranslator.Translate(command.TeamOneFormation), out var starters);
            return starters;
        }

        public IEnumerable<Player> GetTeamTwoPlayers(UpdateTeamFormationsCommand command, Fixture fixture)
        {
            fixture.TeamTwo.TryUpdateStarters(CommandTranslator.Translate(command.TeamTwoFormation), out var starters);
            return starters;
        }
    }
}
