/*
 * Allows choosing the kick-off team's attack direction only when the phase-start flow can reach
 * ChooseAttackDirection, or is already there.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   internal class UpdateKickOffTeamAttackDirectionCommandValidation : FootballCommandValidation<UpdateKickOffTeamAttackDirectionCommand>
   {
      public UpdateKickOffTeamAttackDirectionCommandValidation()
      {
         AddValidation(ValidateCanChooseKickingOffAttackDirection);
      }

      private static void ValidateCanChooseKickingOffAttackDirection(UpdateKickOffTeamAttackDirectionCommand command, Fixture fixture)
      {
         // This requires a confirmed setup first, and the command's content is not inspected.
         GameStateValidations.ValidateCanTransitTo(PhaseStartState.ChooseAttackDirection, fixture);
      }
   }
}
