/*
 * Blocks the start of the current phase when that phase is the penalty shootout and the shootout
 * players have not been confirmed on the fixture. Every other phase starts without this check,
 * whatever the confirmation flag holds.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   /// <summary>
   /// ALTAVAN specific start current phase implementation
   /// </summary>
   public class AltavanStartCurrentPhaseCommandValidation : FootballCommandValidation<StartCurrentPhaseCommand>
   {
      public AltavanStartCurrentPhaseCommandValidation()
      {
         AddValidation(ValidateIfPenaltyShootoutPlayersChangedOnShootoutStart);
      }

      private static void ValidateIfPenaltyShootoutPlayersChangedOnShootoutStart(StartCurrentPhaseCommand command, Fixture fixture)
      {
         // The test compares the fixture's current period with the shootout phase. Other phase
         // types are never checked here.
         bool isPenaltyShootout = fixture.CurrentPeriod.Id == Phase.PenaltyShootout;
         bool playersNotConfirmed = !fixture.IsPenaltyShootoutPlayersConfirmed;
         // Both conditions must hold. A shootout with confirmed players passes, and so does an
         // unconfirmed flag in regular time.
         if (isPenaltyShootout && playersNotConfirmed)
         {
            throw ErrorCodes.PenaltyShootouts.ConfirmRequiredBeforeShootoutStart.Exception(
               Resources.StartCurrentPhaseCommandValidation_ValidateIfPenaltyShootoutPlayerConfirmedOnShootoutStart_Penalty_shootout_player_must_be_confirmed_before_starting_PSO_);
         }
      }
   }
}
