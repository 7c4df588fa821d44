/*
 * Allocating a card to a team member under football rules adds nothing beyond the inherited
 * game-not-over check.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings
{
    public class FootballAllocateCardToTeamMemberCommandValidation : CardWorkflowCommandValidationBase<AllocateCardToTeamMemberCommand>
    {
    }
}
