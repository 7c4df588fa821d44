/*
 * Updates one team's bench location by translating the team id and the bench location into domain
 * values.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.GameSetup
{
    public class UpdateTeamBenchLocationCommandHandler : CommandHandlerBase<UpdateTeamBenchLocationCommand>
    {
        public UpdateTeamBenchLocationCommandHandler(
            IAggregateRepository<Fixture, string> repository)
            : base(repository)
        {
			
        }

        protected override void Execute(Fixture fixture, UpdateTeamBenchLocationCommand command)
        {
            // Both arguments go through the translator, and nothing else on the fixture is changed
            // by this handler.
            fixture.UpdateTeamBenchLocation(CommandModelTranslator.Translate(command.TeamId), CommandModelTranslator.Translate(command.BenchLocation));
        }
    }
}
