/*
 * Allows ending the current phase only once setup has left Initial and the game is neither
 * abandoned nor completed.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   internal class EndCurrentPhaseCommandValidation : FootballCommandValidation<EndCurrentPhaseCommand>
   {
      public EndCurrentPhaseCommandValidation()
      {
         AddValidation(new GameSetupCompletedValidation());
         AddValidation(new GameNotAbandonedValidation());
         AddValidation(new GameNotCompletedValidation());
      }
   }
}
