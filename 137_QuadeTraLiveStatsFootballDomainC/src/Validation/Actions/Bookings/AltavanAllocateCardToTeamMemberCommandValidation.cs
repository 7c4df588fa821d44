using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings
{
    /// <summary>
    /// ALTAVAN rules add a check on allocating the card to a team member beyond the game-not-over
    /// check.
    /// </summary>
    public class AltavanAllocateCardToTeamMemberCommandValidation : CardWorkflowCommandValidationBase<AllocateCardToTeamMemberCommand>
    {
        public AltavanAllocateCardToTeamMemberCommandValidation()
        {
            AddValidation(ValidateBookingReason);
        }
        /// <summary>
        /// The check uses the stored action and the fixture, not only the member id.
        /// </summary>
        private static void ValidateBookingReason(AllocateCardToTeamMemberCommand command, Fixture fixture)
        {
            BookingValidations.ValidateAltavanAllocatingCardToTeamMember(command.GameActionId, command.TeamMemberId,fixture);
        }
    }
}
