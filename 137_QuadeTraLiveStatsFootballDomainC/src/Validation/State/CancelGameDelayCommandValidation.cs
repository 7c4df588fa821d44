/*
 * Registers no checks, so cancelling a game delay passes validation in any fixture state.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
    internal class CancelGameDelayCommandValidation : FootballCommandValidation<CancelGameDelayCommand>
    {
        public CancelGameDelayCommandValidation()
        { }
    }
}
