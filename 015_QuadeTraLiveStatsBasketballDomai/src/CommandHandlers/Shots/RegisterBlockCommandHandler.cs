using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    /// <summary>
    /// Handler for RegisterBlockCommand
    /// </summary>
    public class RegisterBlockCommandHandler : CommandHandlerBase<RegisterBlockCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RegisterBlockCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public RegisterBlockCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, RegisterBlockCommand command)
        {
            // The shot is found by its action number rather than by a shot id, unlike the other
            // shot handlers.
            fixture.RegisterBlock(command.ShotActionNo, command.PlayerId);
        }
    }
}
