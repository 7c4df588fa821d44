/*
 * Records a penalty's outcome and the game time it was taken, and for a ShotOn outcome also marks
 * the penalty as saved, so one command can set both. The base class gets an
 * AssignPenaltyOutcomeCommandValidation.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Football.Penalties;

public class AssignPenaltyOutcomeCommandHandler : FootballCommandHandlerBase<AssignPenaltyOutcomeCommand>
{
    public AssignPenaltyOutcomeCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new AssignPenaltyOutcomeCommandValidation())
    {
    }

    protected override void Execute(AssignPenaltyOutcomeCommand command, Fixture fixture)
    {
        fixture.AssignPenaltyOutcome(command.GameActionId, command.Outcome, command.TakenGameTime, command.TimeStampUtc);

        // Any other outcome leaves the save untouched here, and the save is set only after the
        // outcome has been assigned.
        if (command.Outcome == PenaltyOutcome.ShotOn)
        {
            fixture.AssignPenaltySave(command.GameActionId, true);
        }
    }
}
