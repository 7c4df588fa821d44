/*
 * Checks a confirm-shootout-goal command with the inherited registration rules, and adds no checks
 * of its own.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts
{
    using Commands.Actions.PenaltyShootouts;

    internal class ConfirmPenaltyShootoutGoalCommandValidation : PenaltyShootoutRegistrationValidation<ConfirmPenaltyShootoutGoalCommand>
    {
    }
}
