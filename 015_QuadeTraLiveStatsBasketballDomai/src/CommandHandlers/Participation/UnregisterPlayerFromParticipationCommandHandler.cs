using QuadeTra.LiveStats.Basketball.Domain.Commands.Participation;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Participation
{
    /// <summary>
    /// Handler for UnregisterPlayerFromParticipationCommand.
    /// </summary>
    public sealed class UnregisterPlayerFromParticipationCommandHandler : CommandHandlerBase<UnregisterPlayerFromParticipationCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnregisterPlayerFromParticipationCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public UnregisterPlayerFromParticipationCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, UnregisterPlayerFromParticipationCommand command)
        {
            // Removes one player for the given team from an existing participation.
            fixture.UnregisterPlayerFromParticipation(command.FixtureId, command.ParticipationId, command.PlayerId, CommandModelTranslator.Translate(command.TeamId));
        }
    }
}
