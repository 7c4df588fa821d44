using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Soccer.Penalties
{
    /// <summary>
    /// The save flag is derived from the outcome after the outcome is assigned.
    /// </summary>
    public class AssignPenaltyOutcomeCommandHandler : FootballCommandHandlerBase<AssignPenaltyOutcomeCommand>
    {
        public AssignPenaltyOutcomeCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignPenaltyOutcomeCommandValidation())
        {

        }

        protected override void Execute(AssignPenaltyOutcomeCommand command, Fixture fixture)
        {
            fixture.AssignPenaltyOutcome(command.GameActionId, command.Outcome, command.TakenGameTime, command.TimeStampUtc);
            // ShotOn (a shot on target that is no goal) gives a save flag of true, so any other outcome clears it.
            fixture.AssignPenaltySave(command.GameActionId, command.Outcome == PenaltyOutcome.ShotOn);
        }
    }
}
