/*
 * Validation for inserting a booking under ALTAVAN rules. First an insert time check for a
 * BookingAction runs, then the same three checks as the ALTAVAN edit validation, in the same
 * order. No game-not-over check is registered, because it derives directly from
 * FootballCommandValidation.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings
{
    /// <summary>
    /// Adds an ALTAVAN card type check to the football insert rules.
    /// </summary>
    public class AltavanInsertBookingCommandValidation : FootballCommandValidation<InsertBookingCommand>
    {
        public AltavanInsertBookingCommandValidation()
        {
            // Only the insert validations register this time check; the edit validations do not.
            AddValidation(new InsertActionTimeValidation<BookingAction>());
            AddValidation(ValidateTeamMemberIsActive);
            AddValidation(ValidateCardType);
            AddValidation(ValidateBookingReason);
        }

        private static void ValidateTeamMemberIsActive(InsertBookingCommand command, Fixture fixture)
        {
            // The team and member ids come from the submitted game action, not from a stored
            // booking.
            TeamValidations.TeamMemberIsActive(fixture, command.GameAction.TeamId, command.GameAction.TeamMemberId);
        }

        private static void ValidateBookingReason(InsertBookingCommand command, Fixture fixture)
        {
            // The reason is paired with the submitted card type, so what is accepted depends on
            // the card given in the same command.
            BookingValidations.ValidateAltavanBookingReason(command.GameAction.CardType, command.GameAction.Reason);
        }
        /// <summary>
        /// The card type must be one that ALTAVAN allows.
        /// </summary>
        private static void ValidateCardType(InsertBookingCommand command, Fixture fixture)
        {
            BookingValidations.ValidateAltavanCardType(command.GameAction.CardType);
        }
    }
}
