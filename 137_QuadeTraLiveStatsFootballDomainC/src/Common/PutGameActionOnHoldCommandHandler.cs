/*
 * Puts a game action on hold. The base class gets a PutGameActionOnHoldCommandValidation, and
 * Execute passes only the action id to Fixture.PutActionOnHold, so the command's timestamp does
 * not reach the fixture.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common
{
    internal class PutGameActionOnHoldCommandHandler : FootballCommandHandlerBase<PutGameActionOnHoldCommand>
    {
        public PutGameActionOnHoldCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new PutGameActionOnHoldCommandValidation())
        {
        }

        protected override void Execute(PutGameActionOnHoldCommand command, Fixture fixture)
        {
            fixture.PutActionOnHold(command.GameActionId);
        }
    }
}
