/*
 * Loads the fixture, hands the team and clock time to Fixture.ChangePossessionArrow, and stores
 * the fixture again. Store is skipped if the fixture call throws.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers
{
    public class ChangePossessionArrowCommandHandler : CommandHandlerBase<ChangePossessionArrowCommand>
    {
        public ChangePossessionArrowCommandHandler(IRepository repo)
            : base(repo) { }

        protected override void Execute(ChangePossessionArrowCommand command)
        {
            var match = Repository.Get<Fixture>(command.FixtureId);
            match.ChangePossessionArrow(command.Team, command.ClockTime);
            Repository.Store(match);
        }
    }
}
