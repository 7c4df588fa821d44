using QuadeTra.LiveStats.Basketball.Domain.Commands.Participation;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Participation
{
    /// <summary>
    /// Handler for RegisterPlayerToParticipationCommand.
    /// </summary>
    public sealed class RegisterPlayerToParticipationCommandHandler : CommandHandlerBase<RegisterPlayerToParticipationCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RegisterPlayerToParticipationCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public RegisterPlayerToParticipationCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, RegisterPlayerToParticipationCommand command)
        {
            // Adds one player for the given team to an existing participation.
            fixture.RegisterPlayerToParticipation(command.FixtureId, command.ParticipationId, command.PlayerId, CommandModelTranslator.Translate(command.TeamId));
        }
    }
}
