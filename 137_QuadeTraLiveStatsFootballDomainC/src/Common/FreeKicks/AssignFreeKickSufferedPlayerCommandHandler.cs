/*
 * Sets the suffered player on an existing free kick, found by its game action id. The handler's
 * own AssignFreeKickSufferedPlayerCommandValidation instance is handed to the base constructor.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.FreeKicks
{
    internal class AssignFreeKickSufferedPlayerCommandHandler : FootballCommandHandlerBase<AssignFreeKickSufferedPlayerCommand>
    {
        public AssignFreeKickSufferedPlayerCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignFreeKickSufferedPlayerCommandValidation())
        {
        }

        protected override void Execute(AssignFreeKickSufferedPlayerCommand command, Fixture fixture)
        {
            // The player id goes through unchanged. Only GameActionId selects which free kick is
            // updated.
            fixture.AssignFreeKickSufferedPlayer(command.GameActionId, command.PlayerId);
        }
    }
}
