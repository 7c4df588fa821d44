/*
 * Sets the scoring body part on an existing goal, found by its game action id, using a validation
 * instance the handler builds itself.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Goals
{
    internal class AssignGoalScoringBodyPartCommandHandler : FootballCommandHandlerBase<AssignGoalScoringBodyPartCommand>
    {
        public AssignGoalScoringBodyPartCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignGoalScoringBodyPartCommandValidation())
        {
        }

        protected override void Execute(AssignGoalScoringBodyPartCommand command, Fixture fixture)
        {
            // ScoringBodyPart is passed through with no translation.
            fixture.AssignGoalScoringBodyPart(command.GameActionId, command.ScoringBodyPart);
        }
    }
}
