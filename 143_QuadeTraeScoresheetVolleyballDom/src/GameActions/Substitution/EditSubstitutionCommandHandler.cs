/*
 * Loads a substitution by fixture and action id, then either deletes it or replaces its items and
 * user flag, and stores it in both cases.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Substitution;
using System.Linq;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Substitution
{
    public class EditSubstitutionCommandHandler : VolleyballCommandHandler<EditSubstitutionCommand>
    {
        public EditSubstitutionCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(EditSubstitutionCommand command)
        {
            var substitution = Repository.Get<Substitution>(command.FixtureId, command.ActionId);

            // A null or empty item list means delete rather than edit; Delete throws if the
            // substitution is already deleted, so Store is not reached then.
            if (command.SubstitutionItems == null || !command.SubstitutionItems.Any())
            {
                substitution.Delete();
            }
            else
            {
                substitution.EditSubstitution(command.SubstitutionItems, command.IsUserFlagged);
            }

            Repository.Store(substitution);
        }
    }
}
