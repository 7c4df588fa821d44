/*
 * Applies a substituted-out injured player to a stored injury: the injury is loaded by fixture and
 * injury id, updated by the aggregate, then stored.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Injury;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Injury
{
    public class
        SetInjuredSubstitutedOutPlayerCommandHandler : VolleyballCommandHandler<
            SetInjuredSubstitutedOutPlayerCommand>
    {
        public SetInjuredSubstitutedOutPlayerCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(SetInjuredSubstitutedOutPlayerCommand command)
        {
            var injury = Repository.Get<Injury>(command.FixtureId, command.InjuryId);
            // A new SubstitutionItemId adds an item. A known id is ignored before confirmation,
            // and after confirmation its incoming player is cleared.
            injury.SubstituteInjuredPlayerOut(command.SubstitutionPlayer);
            Repository.Store(injury);
        }
    }
}
