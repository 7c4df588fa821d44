/*
 * Adds no rules of its own; all validation comes from AllocateGoalToPlayerCommandValidationBase.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    public class AltavanAllocateGoalToPlayerCommandValidation : AllocateGoalToPlayerCommandValidationBase
    {
    }
}
