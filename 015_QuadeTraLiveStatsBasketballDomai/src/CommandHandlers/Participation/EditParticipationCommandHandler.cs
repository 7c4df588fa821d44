using QuadeTra.LiveStats.Basketball.Domain.Commands.Participation;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Participation
{
    /// <summary>
    /// Handler for EditParticipationCommand.
    /// </summary>
    public sealed class EditParticipationCommandHandler : EditGameActionCommandHandlerBase<EditParticipationCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditParticipationCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public EditParticipationCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void ExecuteEditGameAction(Fixture fixture, EditParticipationCommand command)
        {
            // Replaces both teams' participant lists for the given action at the translated clock
            // time.
            fixture.EditParticipation(command.FixtureId, command.GameActionId, command.Team1Participants, command.Team2Participants, CommandModelTranslator.Translate(command.ClockTime));
        }
    }
}
