using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    /// <summary>
    /// Handler for UpdateFieldGoalTeamCommand.
    /// </summary>
    public sealed class UpdateFieldGoalTeamCommandHandler : CommandHandlerBase<UpdateFieldGoalTeamCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateFieldGoalTeamCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public UpdateFieldGoalTeamCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, UpdateFieldGoalTeamCommand command)
        {
            // Changes the team of a field goal, with the location and result passed in the same
            // call.
            fixture.UpdateFieldGoalTeam(command.FieldGoalId, CommandModelTranslator.Translate(command.Location), CommandModelTranslator.Translate(command.TeamId), command.Succeeded);
        }
    }
}
