/*
 * Built like the Altavan formations validation, except that FormationPlayersValidation gets true
 * for its flag; the players still come from UpdateTeamFormationCommandPlayers.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Formations
{
    public class FootballUpdateTeamFormationsCommandValidation : GameSetupCommandValidation<UpdateTeamFormationsCommand>
    {
        public FootballUpdateTeamFormationsCommandValidation()
        {
            var updateTeamFormationCommandPlayers = new UpdateTeamFormationCommandPlayers();
            AddValidation(new FormationPlayersValidation(updateTeamFormationCommandPlayers, true));
        }
    }
}
