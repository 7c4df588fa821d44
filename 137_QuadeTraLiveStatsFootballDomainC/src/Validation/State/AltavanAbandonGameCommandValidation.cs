/*
 * Adds a mandatory abandon reason to the rules that AbandonGameCommandBaseValidation already
 * provides.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using System;
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   /// <summary>
   /// ALTAVAN specific Abandon game command implementation
   /// </summary>
   public class AltavanAbandonGameCommandValidation : AbandonGameCommandBaseValidation
   {
      public AltavanAbandonGameCommandValidation()
      {
         // Registered in the constructor, so every instance carries this rule together with the
         // base rules.
         AddValidation(ValidateReasonIsMandatory);
      }

      private static void ValidateReasonIsMandatory(AbandonGameCommand command, Fixture fixture)
      {
         // IsNullOrEmpty is used here, so a reason made only of spaces is accepted.
         if (String.IsNullOrEmpty(command.Reason))
         {
            throw ErrorCodes.Game.Abandon_ReasonIsMandatory.Exception(Resources.Fixture_AbandonReasonIsMandatory);
         }
      }
   }
}
