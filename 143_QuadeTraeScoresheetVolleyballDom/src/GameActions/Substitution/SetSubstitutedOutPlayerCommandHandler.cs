/*
 * Loads the substitution by fixture and substitution id, sets the outgoing player for the item
 * chosen by team and item id, and stores the result.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Substitution;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Substitution
{
    public class SetSubstitutedOutPlayerCommandHandler : VolleyballCommandHandler<SetSubstitutedOutPlayerCommand>
    {
        public SetSubstitutedOutPlayerCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(SetSubstitutedOutPlayerCommand command)
        {
            var substitution = Repository.Get<Substitution>(command.FixtureId, command.SubstitutionId);
            substitution.SubstitutePlayerOut(command.TeamId, command.SubstitutionItemId, command.PlayerId);

            Repository.Store(substitution);
        }
    }
}
