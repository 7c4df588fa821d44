/*
 * Sets the pitch location of an existing goal, found by its game action id, using a validation
 * instance the handler builds itself.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Goals
{
    internal class AssignGoalPitchLocationCommandHandler : FootballCommandHandlerBase<AssignGoalPitchLocationCommand>
    {
        public AssignGoalPitchLocationCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignGoalPitchLocationCommandValidation())
        {
        }

        protected override void Execute(AssignGoalPitchLocationCommand command, Fixture fixture)
        {
            // CommandTranslator.Translate converts GoalLocation into the type that
            // AssignGoalPitchLocation takes.
            fixture.AssignGoalPitchLocation(command.GameActionId, CommandTranslator.Translate(command.GoalLocation));
        }
    }
}
