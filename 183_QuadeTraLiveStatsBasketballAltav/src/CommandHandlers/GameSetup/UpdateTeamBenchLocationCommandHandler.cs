/*
 * Sets where a team's bench is: loads the Fixture, calls UpdateTeamBenchLocation with the team id
 * and bench location, and stores the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.GameSetup
{
    public class UpdateTeamBenchLocationCommandHandler : CommandHandlerBase<UpdateTeamBenchLocationCommand>
    {
        public UpdateTeamBenchLocationCommandHandler(IRepository repo) : base(repo)
        {
        }

        protected override void Execute(UpdateTeamBenchLocationCommand command)
        {
            Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
            // TeamId and BenchLocation go through as received, with no conversion here.
            fixture.UpdateTeamBenchLocation(command.TeamId, command.BenchLocation);
            Repository.Store(fixture);
        }
    }
}
