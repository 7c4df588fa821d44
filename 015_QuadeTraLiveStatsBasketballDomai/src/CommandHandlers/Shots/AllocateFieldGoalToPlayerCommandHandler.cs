using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    /// <summary>
    /// Handler for AllocateFieldGoalToPlayerCommand.
    /// </summary>
    public sealed class AllocateFieldGoalToPlayerCommandHandler : CommandHandlerBase<AllocateFieldGoalToPlayerCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AllocateFieldGoalToPlayerCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public AllocateFieldGoalToPlayerCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, AllocateFieldGoalToPlayerCommand command)
        {
            // Attaches an already registered field goal, found by its id, to a player; the handler
            // itself checks neither id.
            fixture.AllocateFieldGoalToPlayer(command.FieldGoalId, command.PlayerId);
        }
    }
}
