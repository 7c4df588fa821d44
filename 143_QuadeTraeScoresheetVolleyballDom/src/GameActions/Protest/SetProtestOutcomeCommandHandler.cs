/*
 * Loads the protest and sets its outcome before storing it. Repeated calls with an unchanged
 * outcome add no event, because SetProtestOutcome compares against the current value first.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Protest;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Protest
{
    public class SetProtestOutcomeCommandHandler : VolleyballCommandHandler<SetProtestOutcomeCommand>
    {
        public SetProtestOutcomeCommandHandler(IVolleyballRepository repository) 
            : base(repository)
        {
        }

        protected override void Execute(SetProtestOutcomeCommand command)
        {
            var protestAggregate = Repository.Get<Protest>(command.FixtureId, command.ProtestId);
            protestAggregate.SetProtestOutcome(command.ProtestOutcome); 
            Repository.Store(protestAggregate);
        }
    }
}
