/*
 * Sets the committed player on a free kick that already exists, found by its game action id. The
 * handler builds its own AssignFreeKickCommittedPlayerCommandValidation instance and passes it to
 * the base constructor.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.FreeKicks
{
    internal class AssignFreeKickCommittedPlayerCommandHandler : FootballCommandHandlerBase<AssignFreeKickCommittedPlayerCommand>
    {
        public AssignFreeKickCommittedPlayerCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignFreeKickCommittedPlayerCommandValidation())
        {
        }

        protected override void Execute(AssignFreeKickCommittedPlayerCommand command, Fixture fixture)
        {
            // Both ids are passed through unchanged. Which free kick gets the player depends only
            // on GameActionId.
            fixture.AssignFreeKickCommittedPlayer(command.GameActionId, command.PlayerId);
        }
    }
}
