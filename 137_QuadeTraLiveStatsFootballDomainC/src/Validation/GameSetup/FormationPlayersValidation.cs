/*
 * Applies the team-player checks inherited from PlayersValidation to each team whose formation is
 * present in an UpdateTeamFormationsCommand.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup
{
    internal class FormationPlayersValidation : PlayersValidation<UpdateTeamFormationsCommand>
    {
        /// <summary>
        /// The player provider and the captain flag go unchanged to the base class, which decides
        /// how they are used.
        /// </summary>
        public FormationPlayersValidation(ICommandHasPlayers<UpdateTeamFormationsCommand> commandPlayerProvider, bool isCaptainRequired)
            : base(commandPlayerProvider, isCaptainRequired)
        {
        }
      protected override void ValidateGameSetupCommand(UpdateTeamFormationsCommand command, Fixture fixture)
      {
         // A null formation means that team is not being updated, so its players are not checked
         // at all.
         if (command.TeamOneFormation != null)
         {
            ValidateGameSetupTeamPlayers(command,fixture, Events.TeamId.TeamOne);
         }
         if (command.TeamTwoFormation != null)
         {
            ValidateGameSetupTeamPlayers(command,fixture, Events.TeamId.TeamTwo);
         }
      }
    }
}
