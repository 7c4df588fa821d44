using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   /// <summary>
   /// General Football type specific start current phase implementation
   /// </summary>
   public class FootballStartCurrentPhaseCommandValidation : FootballCommandValidation<StartCurrentPhaseCommand>
   {
   }
}
