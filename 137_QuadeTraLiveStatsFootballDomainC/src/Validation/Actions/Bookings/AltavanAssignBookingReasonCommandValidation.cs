using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings
{
    /// <summary>
    /// ALTAVAN variant of the reason step, checked against the stored action.
    /// </summary>
    public class AltavanAssignBookingReasonCommandValidation : CardWorkflowCommandValidationBase<AssignBookingReasonCommand>
    {
        public AltavanAssignBookingReasonCommandValidation()
        {
            AddValidation(ValidateBookingReason);
        }

        /// <summary>
        /// Uses the ALTAVAN reason rules instead of the football ones.
        /// </summary>
        private static void ValidateBookingReason(AssignBookingReasonCommand command, Fixture fixture)
        {
            BookingValidations.ValidateAltavanAssigningBookingReason(fixture,command.GameActionId, command.Reason);
        }
    }
}
