/*
 * Loads an existing timeout by fixture and action id, applies the edited data and user flag, and
 * stores it; the edit publishes nothing if nothing changed.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Timeout;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Timeout
{
    public class EditTimeoutCommandHandler : VolleyballCommandHandler<EditTimeoutCommand>
    {
        public EditTimeoutCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(EditTimeoutCommand command)
        {
            var timeout = Repository.Get<Timeout>(command.FixtureId, command.ActionId);
            timeout.EditTimeout(command.Timeout, command.IsUserFlagged);
            Repository.Store(timeout);
        }
    }
}
