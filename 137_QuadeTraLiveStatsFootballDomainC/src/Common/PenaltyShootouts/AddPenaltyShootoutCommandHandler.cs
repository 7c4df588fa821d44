/*
 * Records a new penalty shootout kick on the fixture. When the command names the VAR review that
 * started the kick, the handler also links that review to the new action. The handler hands
 * AddPenaltyShootoutCommandValidation to the base handler.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.PenaltyShootouts;

internal class AddPenaltyShootoutCommandHandler : FootballCommandHandlerBase<AddPenaltyShootoutCommand>
{
    public AddPenaltyShootoutCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new AddPenaltyShootoutCommandValidation())
    {
    }

    protected override void Execute(AddPenaltyShootoutCommand command, Fixture fixture)
    {
        var penaltyShootoutActionId = fixture.AddPenaltyShootout(command.TeamId, command.PlayerId, command.TimeStampUtc);
        // The VAR steps need the action id that AddPenaltyShootout returns, so they can only
        // follow the add. The review is first assigned to the new action and then given the
        // NewAction outcome, both stamped with the command's time.
        if (command.StartedBecauseOfVarId.HasValue)
        {
            fixture.AssignVar(command.StartedBecauseOfVarId.Value, penaltyShootoutActionId, command.TimeStampUtc);
            fixture.AssignVarOutcome(command.StartedBecauseOfVarId.Value, VarOutcome.NewAction, command.TimeStampUtc);
        }
    }
}
