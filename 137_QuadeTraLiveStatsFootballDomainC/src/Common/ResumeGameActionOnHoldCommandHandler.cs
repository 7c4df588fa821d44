/*
 * Resumes a game action that was put on hold. The base class gets a
 * ResumeGameActionOnHoldCommandValidation, and Execute passes only the action id to
 * Fixture.ResumeActionOnHold, without the command's timestamp.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common
{
    internal class ResumeGameActionOnHoldCommandHandler : FootballCommandHandlerBase<ResumeGameActionOnHoldCommand>
    {
        public ResumeGameActionOnHoldCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new ResumeGameActionOnHoldCommandValidation())
        {
        }

        protected override void Execute(ResumeGameActionOnHoldCommand command, Fixture fixture)
        {
            fixture.ResumeActionOnHold(command.GameActionId);
        }
    }
}
