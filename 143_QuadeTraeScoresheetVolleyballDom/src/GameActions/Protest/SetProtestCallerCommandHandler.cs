/*
 * Loads the protest and sets its caller team before storing it. The form can send the same caller
 * repeatedly, and SetProtestCaller publishes an event only when the team differs.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Protest;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Protest
{
    public class SetProtestCallerCommandHandler : VolleyballCommandHandler<SetProtestCallerCommand>
    {
        public SetProtestCallerCommandHandler(IVolleyballRepository repository) 
            : base(repository)
        {
        }

        protected override void Execute(SetProtestCallerCommand command)
        {
            var protestAggregate = Repository.Get<Protest>(command.FixtureId, command.ProtestId);
            protestAggregate.SetProtestCaller(command.ProtestCallerId); 
            Repository.Store(protestAggregate);
        }
    }
}
