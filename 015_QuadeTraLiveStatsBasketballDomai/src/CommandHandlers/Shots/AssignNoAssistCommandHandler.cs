using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    /// <summary>
    /// Handler for AssignNoAssistCommand.
    /// </summary>
    public sealed class AssignNoAssistCommandHandler : CommandHandlerBase<AssignNoAssistCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssignNoAssistCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public AssignNoAssistCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, AssignNoAssistCommand command)
        {
            // Marks the field goal found by its id as having no assist, rather than leaving the
            // assist unset.
            fixture.AssignNoAssist(command.FieldGoalId);
        }
    }
}
