/*
 * Applies to any InGameCommandBase. Setup must have left Initial, and the game must be neither
 * abandoned nor completed.
 */
using QuadeTra.LiveStats.Football.Domain.Commands;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   /// <summary>
   /// Common validation of ToggleRiskStateCommand command
   /// </summary>
   public class ToggleRiskStateValidation : FootballCommandValidation<InGameCommandBase>
   {
      public ToggleRiskStateValidation()
      {
         AddValidation(new GameSetupCompletedValidation());
         AddValidation(new GameNotAbandonedValidation());
         AddValidation(new GameNotCompletedValidation());
      }
   }
}
