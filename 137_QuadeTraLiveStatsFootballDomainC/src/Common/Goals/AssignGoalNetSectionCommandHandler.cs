/*
 * Sets which section of the goal net an existing goal went into, plus a location within that
 * section.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Goals
{
    internal class AssignGoalNetSectionCommandHandler : FootballCommandHandlerBase<AssignGoalNetSectionCommand>
    {
        public AssignGoalNetSectionCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignGoalNetSectionCommandValidation())
        {
        }

        protected override void Execute(AssignGoalNetSectionCommand command, Fixture fixture)
        {
            // Section is passed through as given. Only LocationWithinSection is converted by
            // CommandTranslator.
            fixture.AssignGoalNetSection(command.GameActionId, command.Section, CommandTranslator.Translate(command.LocationWithinSection));
        }
    }
}
