/*
 * Validates UpdateTeamFormationsCommand by checking the formation players taken from
 * UpdateTeamFormationCommandPlayers. It passes false as FormationPlayersValidation's flag, where
 * the Football variant passes true.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Formations
{
    public class AltavanUpdateTeamFormationsCommandValidation : GameSetupCommandValidation<UpdateTeamFormationsCommand>
    {
        public AltavanUpdateTeamFormationsCommandValidation()
        {
            var updateTeamFormationCommandPlayers = new UpdateTeamFormationCommandPlayers();
            AddValidation(new FormationPlayersValidation(updateTeamFormationCommandPlayers, false));
        }
    }
}
