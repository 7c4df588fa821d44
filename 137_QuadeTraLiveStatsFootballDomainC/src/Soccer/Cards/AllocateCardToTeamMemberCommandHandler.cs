/*
 * Attaches an existing card action, found by game-action id, to a team member. The validation is
 * injected and handed to the base class, and the DataContractCommands alias names the card command
 * type.
 */
using QuadeTra.LiveStats.Domain;
using DataContractCommands = QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Soccer.Cards
{
    public class AllocateCardToTeamMemberCommandHandler : FootballCommandHandlerBase<DataContractCommands.AllocateCardToTeamMemberCommand>
    {
        public AllocateCardToTeamMemberCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<DataContractCommands.AllocateCardToTeamMemberCommand> validation)
            : base(repository, validation)
        {
        }

        protected override void Execute(DataContractCommands.AllocateCardToTeamMemberCommand command, Fixture fixture)
        {
            // Only the action id and team member id are passed, and the handler makes no other
            // fixture call.
            fixture.AllocateCardToTeamMemberWithoutRecalculation(command.GameActionId, command.TeamMemberId);
        }
    }
}
