/*
 * Allows the generic football abandon only while the fixture reports the game as interrupted. This
 * rule is added on top of AbandonGameCommandBaseValidation.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   /// <summary>
   /// Generic Football abandon game validation implementation
   /// </summary>
   public class FootballAbandonGameCommandValidation : AbandonGameCommandBaseValidation
   {
      public FootballAbandonGameCommandValidation()
      {
         AddValidation(ValidateGameIsInterrupted);
      }

      private static void ValidateGameIsInterrupted(AbandonGameCommand command, Fixture fixture)
      {
         // Unlike the Altavan variant, the reason is not checked here; only the interruption flag
         // decides.
         if (!fixture.IsGameInterrupted)
         {
            throw ErrorCodes.Game.Abandon_NotInterrupted.Exception(Resources.Fixture_GameAbandon_NotInterrupted);
         }
      }
   }
}
