/*
 * Marks a game action for review. The base class gets a FlagForReviewCommandValidation, and
 * Execute calls Fixture.FlagGameAction with the command's action id and UTC timestamp; the edit
 * and insert bases make this same call.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common
{
    internal class FlagForReviewCommandHandler : FootballCommandHandlerBase<FlagForReviewCommand>
    {
        public FlagForReviewCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new FlagForReviewCommandValidation())
        {
        }

        protected override void Execute(FlagForReviewCommand command, Fixture fixture)
        {
            fixture.FlagGameAction(command.GameActionId, command.TimeStampUtc);
        }
    }
}
