/*
 * Marks an existing penalty shootout kick, found by its game action id, as retaken. The command's
 * own validation is handed to the base handler.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.PenaltyShootouts;

internal class RetakePenaltyShootoutCommandHandler : FootballCommandHandlerBase<RetakePenaltyShootoutCommand>
{
    public RetakePenaltyShootoutCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new RetakePenaltyShootoutCommandValidation())
    {
    }

    protected override void Execute(RetakePenaltyShootoutCommand command, Fixture fixture)
    {
        // Only the action id reaches the fixture, with no timestamp or count. Any change to the
        // retake count is made inside the fixture.
        fixture.RetakePenaltyShootout(command.GameActionId);
    }
}
