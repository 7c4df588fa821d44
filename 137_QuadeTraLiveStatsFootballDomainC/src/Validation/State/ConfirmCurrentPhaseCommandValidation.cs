/*
 * Registers no checks, so confirming the current phase always passes this validation, whatever the
 * fixture state.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
    internal class ConfirmCurrentPhaseCommandValidation : FootballCommandValidation<ConfirmCurrentPhaseCommand>
    {
        public ConfirmCurrentPhaseCommandValidation()
        { }
    }
}
