using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   /// <summary>
   /// Verifies that game is not over as both abandoned and completed.
   /// </summary>
   internal sealed class GameIsNotOverValidation : FootballCommandValidation<Command>
   {
      /// <summary>
      /// Abandoned is checked before completed, so an abandoned game reports the abandoned error.
      /// </summary>
      public GameIsNotOverValidation()
      {
         AddValidation(new GameNotAbandonedValidation());
         AddValidation(new GameNotCompletedValidation());
      }
   }
}
