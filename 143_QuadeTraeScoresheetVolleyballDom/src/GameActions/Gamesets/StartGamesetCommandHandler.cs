/*
 * Starts the latest set of a fixture. When it is set 1, it first starts the match and stores it,
 * so the match enters InProgress before its first set begins.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Match;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets
{
    public class StartGamesetCommandHandler : VolleyballCommandHandler<StartGamesetCommand>
    {
        public StartGamesetCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(StartGamesetCommand command)
        {
            var match = Repository.GetStaticAggregate<Match.Match>(command.FixtureId);
            var gameset = Repository.GetLastGamesetOrDefault(command.FixtureId);

            if (gameset.GamesetNumber == 1)
            {
                match.StartMatch();

                Repository.Store(match);
            }

            // StartGameset throws unless the set is Initialized; in set 1 the match has already
            // been stored by then.
            gameset.StartGameset();

            Repository.Store(gameset);
        }
    }
}
