/*
 * Adds no checks of its own; all validation for this command comes from the
 * PenaltyShootoutRegistrationValidation base.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
    internal class AssignPenaltyShootoutOutcomeLocationCommandValidation : PenaltyShootoutRegistrationValidation<AssignPenaltyShootoutOutcomeLocationCommand>
    {}
}
