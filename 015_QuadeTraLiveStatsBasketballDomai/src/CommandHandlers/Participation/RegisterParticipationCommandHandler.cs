using QuadeTra.LiveStats.Basketball.Domain.Commands.Participation;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Participation
{
    /// <summary>
    /// Handler for RegisterParticipationCommand.
    /// </summary>
    public sealed class RegisterParticipationCommandHandler : CommandHandlerBase<RegisterParticipationCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RegisterParticipationCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public RegisterParticipationCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, RegisterParticipationCommand command)
        {
            // Creates a participation entry at the clock time; players are added by separate
            // commands.
            fixture.RegisterParticipation(command.FixtureId, CommandModelTranslator.Translate(command.ClockTime));
        }
    }
}
