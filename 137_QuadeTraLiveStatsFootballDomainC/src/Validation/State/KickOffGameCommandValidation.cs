/*
 * Checks a kick-off. The game must not be completed and must not already be in progress, and the
 * phase-start flow must be able to move to KickOff.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
    internal class KickOffGameCommandValidation : FootballCommandValidation<KickOffGameCommand>
    {
        public KickOffGameCommandValidation()
        {
            // Registered in this order: not completed, not in progress, then the transition check,
            // which also requires the setup to be confirmed.
            AddValidation(new GameNotCompletedValidation());
            AddValidation(ValidateGameIsNotInProgress);
            AddValidation(ValidateCanKickOff);
        }

        private static void ValidateGameIsNotInProgress(KickOffGameCommand command, Fixture fixture)
        {
            // This uses the fixture's IsGameInProgress flag, so a second kick-off while it is set
            // is refused.
            if (fixture.IsGameInProgress)
            {
                throw ErrorCodes.Game.KickOff_InProgressAlready.Exception(Resources.KickOffGameCommandValidation_IsGameAlreadyStarted_Game_is_already_in_progress);
            }
        }

        private static void ValidateCanKickOff(KickOffGameCommand command, Fixture fixture)
        {
            // If the flow is already at KickOff, this step passes without checking whether it can
            // advance.
            GameStateValidations.ValidateCanTransitTo(PhaseStartState.KickOff, fixture);
        }
    }
}
