/*
 * Records the outcome of a penalty shootout kick and, for a ShotOn outcome, also marks it as
 * saved. Unlike the in-game penalty handler, neither call passes a timestamp or a game time.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Football.PenaltyShootouts;

public class AssignPenaltyShootoutOutcomeCommandHandler : FootballCommandHandlerBase<AssignPenaltyShootoutOutcomeCommand>
{
    public AssignPenaltyShootoutOutcomeCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new AssignPenaltyShootoutOutcomeCommandValidation())
    {
    }

    protected override void Execute(AssignPenaltyShootoutOutcomeCommand command, Fixture fixture)
    {
        fixture.AssignPenaltyShootoutOutcome(command.GameActionId, command.Outcome);

        // Other outcomes make no save call here, so an earlier save value is neither set nor
        // cleared.
        if (command.Outcome == PenaltyOutcome.ShotOn)
        {
            fixture.AssignPenaltyShootoutSave(command.GameActionId, true);
        }
    }
}
