/*
 * Sets the starting five of both teams through Fixture.SetStartingFive and stores the fixture.
 * Compare EditStartingFiveCommandHandler, which passes the same arguments to EditStartingFive.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Substitutions
{
    public class SetStartingFiveCommandHandler
        : CommandHandlerBase<SetStartingFiveCommand>
    {
        public SetStartingFiveCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(SetStartingFiveCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);
            fixture.SetStartingFive(
                command.Team1StartingFive,
                command.Team2StartingFive);
            Repository.Store(fixture);
        }
    }
}
