/*
 * Validation for editing a booking under football rules. The team member must be active on the
 * submitted team, and then the reason must suit the submitted card type. Unlike the ALTAVAN edit,
 * it registers no card-type check.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings
{
    public class FootballEditBookingCommandValidation : FootballCommandValidation<EditBookingCommand>
    {
        public FootballEditBookingCommandValidation()
        {
            AddValidation(ValidateTeamMemberIsActive);
            AddValidation(ValidateBookingReason);
        }

        private static void ValidateTeamMemberIsActive(EditBookingCommand command, Fixture fixture)
        {
            TeamValidations.TeamMemberIsActive(fixture, command.GameAction.TeamId, command.GameAction.TeamMemberId);
        }

        private static void ValidateBookingReason(EditBookingCommand command, Fixture fixture)
        {
            // This overload takes the card type and reason, whereas the assign-reason step looks
            // up the stored action by id.
            BookingValidations.ValidateFootballBookingReason(command.GameAction.CardType, command.GameAction.Reason);
        }
    }
}
