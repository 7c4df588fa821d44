/*
 * Card type assignment under football rules is checked only by the inherited game-not-over rule.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings
{
    public class FootballAssignCardTypeCommandValidation : CardWorkflowCommandValidationBase<AssignCardTypeCommand>
    {
    }
}
