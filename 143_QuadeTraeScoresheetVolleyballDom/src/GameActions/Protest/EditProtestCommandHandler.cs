/*
 * Loads the protest by the command's action id and applies the edited caller and outcome.
 * EditProtest publishes nothing when both match, and the aggregate is stored either way.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Protest;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Protest
{
    public class EditProtestCommandHandler : VolleyballCommandHandler<EditProtestCommand>
    {
        public EditProtestCommandHandler(IVolleyballRepository repository) 
            : base(repository)
        {
        }

        protected override void Execute(EditProtestCommand command)
        {
            var protestAggregate = Repository.Get<Protest>(command.FixtureId, command.ActionId);
            protestAggregate.EditProtest(command.Protest, command.IsUserFlagged);
            Repository.Store(protestAggregate);
        }
    }
}
