/*
 * Records the outcome of a shootout penalty, then sets the matching save flag, with a fixed
 * AssignPenaltyShootoutOutcomeCommandValidation. Each command makes two fixture calls, both keyed
 * by the same game-action id.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Soccer.PenaltyShootouts
{
    public class AssignPenaltyShootoutOutcomeCommandHandler: FootballCommandHandlerBase<AssignPenaltyShootoutOutcomeCommand>
    {
        public AssignPenaltyShootoutOutcomeCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignPenaltyShootoutOutcomeCommandValidation())
        {

        }

        protected override void Execute(AssignPenaltyShootoutOutcomeCommand command, Fixture fixture)
        {
            // Only the outcome is passed here; the in-game penalty handler also passes the taken
            // game time and timestamp.
            fixture.AssignPenaltyShootoutOutcome(command.GameActionId, command.Outcome);
            // Set after the outcome so it always agrees with it; ShotOn gives true and anything
            // else false.
            fixture.AssignPenaltyShootoutSave(command.GameActionId, command.Outcome == PenaltyOutcome.ShotOn);
        }
    }
}
