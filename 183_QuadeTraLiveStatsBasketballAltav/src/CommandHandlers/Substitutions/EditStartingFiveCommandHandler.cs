/*
 * Replaces the starting fives of both teams in one Fixture.EditStartingFive call and stores the
 * fixture. Compare SetStartingFiveCommandHandler, which calls SetStartingFive with the same two
 * arguments.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Substitutions
{
    public class EditStartingFiveCommandHandler : CommandHandlerBase<EditStartingFiveCommand>
    {
        public EditStartingFiveCommandHandler(IRepository repository)
            : base(repository) { }

        protected override void Execute(EditStartingFiveCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);
            fixture.EditStartingFive(command.Team1StartingFive, command.Team2StartingFive);
            Repository.Store(fixture);
        }
    }
}
