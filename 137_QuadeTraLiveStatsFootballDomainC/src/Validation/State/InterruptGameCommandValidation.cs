/*
 * Checks an InterruptGameCommand against the fixture and the command's delay. The game must be in
 * progress, a running or paused penalty shootout cannot be interrupted, and the delay may not be
 * negative. The checks run in that order and stop at the first failure.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using System;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
    /// <summary>
    /// Validation of Interrupt game command
    /// </summary>
    internal class InterruptGameCommandValidation : FootballCommandValidation<InterruptGameCommand>
    {
        public InterruptGameCommandValidation()
        {
            AddValidation(ValidateInterruption);
        }

        private static void ValidateInterruption(InterruptGameCommand command, Fixture fixture)
        {
            // This uses the fixture's IsGameInProgress flag, not a direct comparison with
            // GameState.Running.
            if (!fixture.IsGameInProgress)
            {
                throw ErrorCodes.Game.Process_GameNotInProgress.Exception(Resources.GameNotInProgress);
            }

            // During the shootout period, interruption is still allowed when the shootout is
            // neither Started nor Paused.
            if (fixture.CurrentPeriod.Id == Phase.PenaltyShootout)
            {
                if (fixture.CurrentPeriod.State == PhaseState.Started ||
                    fixture.CurrentPeriod.State == PhaseState.Paused)
                {
                    throw ErrorCodes.Game.CantInterruptRunningShootout.Exception();
                }
            }

            // Only negative delays fail; TimeSpan.Zero passes.
            if (command.Delay < TimeSpan.Zero)
            {
                throw ErrorCodes.Game.Interrupt_InvalidDelay.Exception(Resources.GameState_InterruptGame_Cannot_interrupt_game_with_zero_or_negative_delay_);
            }
        }
    }
}
