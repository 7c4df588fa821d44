/*
 * Registers no checks, so validation accepts cancelling a game interruption whatever the fixture's
 * state.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
    internal class CancelGameInterruptionCommandValidation : FootballCommandValidation<CancelGameInterruptionCommand>
    {
        public CancelGameInterruptionCommandValidation()
        { }
    }
}
