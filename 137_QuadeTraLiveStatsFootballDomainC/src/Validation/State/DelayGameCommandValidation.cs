/*
 * Allows a delay only before the game starts, then checks the sign of the delay against its
 * reason.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
    internal class DelayGameCommandValidation : FootballCommandValidation<DelayGameCommand>
    {
        public DelayGameCommandValidation()
        {
            AddValidation(ValidateDelay);
        }

        /// <summary>
        /// Reads only Reason, Delay and the fixture's pre-game flag; the size of the delay is not
        /// bounded.
        /// </summary>
        private static void ValidateDelay(DelayGameCommand command, Fixture fixture)
        {
            // Any state other than pre-game is refused before the sign rules are looked at.
            if (!fixture.IsPreGame)
            {
                throw ErrorCodes.Game.CannotDelayGame.Exception(Resources.GameState_DelayGame_Cannot_delay_game_in_current_state);
            }

            // An Early reason accepts zero or negative delays; any other reason accepts zero or
            // positive ones, so zero passes either way.
            if (command.Reason == GameDelayReason.Early
                && command.Delay > TimeSpan.Zero)
            {
                // E.g. an Early reason with a delay of +5 minutes ends here.
                throw ErrorCodes.Game.CannotDelayGameWithPositiveDelay.Exception(Resources.GameState_DelayGame_Cannot_start_game_earlier_with_positive_delay);
            }
            
            if (command.Reason != GameDelayReason.Early
                && command.Delay < TimeSpan.Zero)
            {
                // E.g. a reason other than Early with -5 minutes ends here, while -5 minutes with
                // Early passes.
                throw ErrorCodes.Game.CannotDelayGameWithNegativeDelay.Exception(Resources.GameState_DelayGame_Cannot_delay_game_with_negative_delay);
            }
        }
    }
}
