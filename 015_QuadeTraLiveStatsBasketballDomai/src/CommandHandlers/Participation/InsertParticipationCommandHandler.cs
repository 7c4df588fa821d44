using QuadeTra.LiveStats.Basketball.Domain.Commands.Participation;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Participation
{
    /// <summary>
    /// Handler for InsertParticipationCommand.
    /// </summary>
    public sealed class InsertParticipationCommandHandler : CommandHandlerBase<InsertParticipationCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InsertParticipationCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public InsertParticipationCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, InsertParticipationCommand command)
        {
            // This translation uses GameRuleset, whereas the shot inserts use GameRules.
            fixture.InsertParticipation(command.FixtureId, command.Team1Participants, command.Team2Participants,
                CommandModelTranslator.Translate(command.Position), CommandModelTranslator.Translate(command.InsertTime, fixture.GameRuleset));
        }
    }
}
