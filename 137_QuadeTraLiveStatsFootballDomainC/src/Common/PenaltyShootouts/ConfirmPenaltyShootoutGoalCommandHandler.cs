/*
 * Confirms that an existing penalty shootout kick, found by its game action id, was a goal. The
 * fixture does the change after the command's own validation is handed to the base.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.PenaltyShootouts;

internal class ConfirmPenaltyShootoutGoalCommandHandler : FootballCommandHandlerBase<ConfirmPenaltyShootoutGoalCommand>
{
    public ConfirmPenaltyShootoutGoalCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new ConfirmPenaltyShootoutGoalCommandValidation())
    {
    }

    protected override void Execute(ConfirmPenaltyShootoutGoalCommand command, Fixture fixture)
    {
        // Only the action id is forwarded; the fixture gets no timestamp or player here.
        fixture.ConfirmPenaltyShootoutGoal(command.GameActionId);
    }
}
