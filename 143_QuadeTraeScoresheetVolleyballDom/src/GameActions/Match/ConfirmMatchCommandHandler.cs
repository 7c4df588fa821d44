/*
 * Finalizes a fixture's match: it loads the match aggregate, asks it to confirm, which publishes
 * only when the match has finished, and stores the aggregate.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Match;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Match
{
    public class ConfirmMatchCommandHandler : VolleyballCommandHandler<ConfirmMatchCommand>
    {
        public ConfirmMatchCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }
        protected override void Execute(ConfirmMatchCommand command)
        {
            var aggregate = Repository.GetStaticAggregate<Match>(command.FixtureId);
            aggregate.ConfirmMatch();

            Repository.Store(aggregate);
        }
    }
}
