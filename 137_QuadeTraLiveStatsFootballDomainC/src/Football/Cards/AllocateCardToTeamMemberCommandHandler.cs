/*
 * Allocates a card action to a team member by calling
 * Fixture.AllocateCardToTeamMemberWithRecalculation with the action id and team member id; no
 * timestamp is passed. The validation is injected through the constructor rather than created
 * here, and the attribute names InProgress as the allowed status.
 */
using QuadeTra.LiveStats.Core.Attributes;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Football.Cards
{
    public class AllocateCardToTeamMemberCommandHandler : FootballCommandHandlerBase<AllocateCardToTeamMemberCommand>
    {
        public AllocateCardToTeamMemberCommandHandler(
            IAggregateRepository<Fixture, string> repository,
            ICommandValidation<AllocateCardToTeamMemberCommand> validation)
            : base(repository, validation)
        {
        }

        [ValidateFixtureStatus(AllowedStatus.InProgress)]
        protected override void Execute(AllocateCardToTeamMemberCommand command, Fixture fixture)
        {
            fixture.AllocateCardToTeamMemberWithRecalculation(
                command.GameActionId,
                command.TeamMemberId);
        }
    }
}
