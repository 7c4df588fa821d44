using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   /// <summary>
   /// Genral implementation of SetupNextPhaseCommand validation
   /// </summary>
   internal class SetupNextPhaseCommandValidation : FootballCommandValidation<SetupNextPhaseCommand>
   {
      /// <summary>
      /// No checks are added beyond those of the base class.
      /// </summary>
      public SetupNextPhaseCommandValidation()
      {
         //No specific validation since game phase should be always ready to be set
      }

   }
}
