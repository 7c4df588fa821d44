/*
 * Validation for inserting a booking under football rules: an insert time check, an active team
 * member check and a reason check against the submitted card type, in that order. Unlike the
 * ALTAVAN insert, it has no card-type check.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings
{
    public class FootballInsertBookingCommandValidation : FootballCommandValidation<InsertBookingCommand>
    {
        public FootballInsertBookingCommandValidation()
        {
            // The time check is generic over BookingAction, the kind of action being inserted.
            AddValidation(new InsertActionTimeValidation<BookingAction>());
            AddValidation(ValidateTeamMemberIsActive);
            AddValidation(ValidateBookingReason);
        }

        private static void ValidateTeamMemberIsActive(InsertBookingCommand command, Fixture fixture)
        {
            TeamValidations.TeamMemberIsActive(fixture, command.GameAction.TeamId, command.GameAction.TeamMemberId);
        }

        private static void ValidateBookingReason(InsertBookingCommand command, Fixture fixture)
        {
            BookingValidations.ValidateFootballBookingReason(command.GameAction.CardType, command.GameAction.Reason);
        }
    }
}
