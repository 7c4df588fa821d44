/*
 * Validation for assigning a booking reason under football rules. It applies the inherited
 * game-not-over check, then a reason check.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings
{
    public class FootballAssignBookingReasonCommandValidation : CardWorkflowCommandValidationBase<AssignBookingReasonCommand>
    {
        public FootballAssignBookingReasonCommandValidation()
        {
            AddValidation(ValidateBookingReason);
        }

        private static void ValidateBookingReason(AssignBookingReasonCommand command, Fixture fixture)
        {
            // This overload takes the fixture and action id, so the reason is checked against the
            // stored card action, not a submitted card type.
            BookingValidations.ValidateFootballBookingReason(fixture, command.GameActionId, command.Reason);
        }
    }
}
