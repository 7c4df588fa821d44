/*
 * Validation for editing a booking under ALTAVAN rules. Three checks are registered in order: the
 * team member must be active on the given team, the card type must be allowed, and the reason must
 * suit the card type. It derives directly from FootballCommandValidation, so it adds no
 * game-not-over check.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings
{
    public class AltavanEditBookingCommandValidation : FootballCommandValidation<EditBookingCommand>
    {
        public AltavanEditBookingCommandValidation()
        {
            AddValidation(ValidateTeamMemberIsActive);
            AddValidation(ValidateCardType);
            AddValidation(ValidateBookingReason);
        }

        private static void ValidateTeamMemberIsActive(EditBookingCommand command, Fixture fixture)
        {
            TeamValidations.TeamMemberIsActive(fixture, command.GameAction.TeamId, command.GameAction.TeamMemberId);
        }

        private static void ValidateBookingReason(EditBookingCommand command, Fixture fixture)
        {
            // The reason is checked against the card type from the same submitted game action, not
            // against the stored action.
            BookingValidations.ValidateAltavanBookingReason(command.GameAction.CardType, command.GameAction.Reason);
        }

        /// <summary>
        /// The card type must be one that ALTAVAN allows.
        /// </summary>
        private static void ValidateCardType(EditBookingCommand command, Fixture fixture)
        {
            BookingValidations.ValidateAltavanCardType(command.GameAction.CardType);
        }
    }
}
