using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   internal class SwitchAttackDirectionCommandValidation : FootballCommandValidation<SwitchAttackDirectionCommand>
   {
      /// <summary>
      /// No checks are added beyond those of the base class.
      /// </summary>
      public SwitchAttackDirectionCommandValidation()
      {
         //No specific validation since command only needs the current fixture in playing mode
      }

   }
}
