using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    /// <summary>
    /// Handler for AssignNoReboundCommand.
    /// </summary>
    public sealed class AssignNoReboundCommandHandler : CommandHandlerBase<AssignNoReboundCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssignNoReboundCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public AssignNoReboundCommandHandler(
            IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, AssignNoReboundCommand command)
        {
            // Records explicitly that the field goal found by its id had no rebound.
            fixture.AssignNoRebound(command.FieldGoalId);
        }
    }
}
