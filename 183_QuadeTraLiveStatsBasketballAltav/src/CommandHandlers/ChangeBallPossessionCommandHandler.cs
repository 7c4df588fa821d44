/*
 * Handles a ball possession change: it loads the fixture named by the command, passes the team and
 * clock time to Fixture.ChangeBallPossession, and then stores the fixture back in the repository.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers
{
    public class ChangeBallPossessionCommandHandler : CommandHandlerBase<ChangeBallPossessionCommand>
    {
        public ChangeBallPossessionCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(ChangeBallPossessionCommand command)
        {
            var match = Repository.Get<Fixture>(command.FixtureId);
            match.ChangeBallPossession(command.Team, command.ClockTime);
            // Store runs only if ChangeBallPossession returns normally, so an exception there
            // leaves the repository untouched.
            Repository.Store(match);
        }
    }
}
