/*
 * Applies a substituted-in player to a stored injury: the injury is loaded by fixture and injury
 * id, the player is passed to the aggregate, and the aggregate is stored back.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Injury;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Injury
{
    public class SetInjuredSubstitutedInPlayerCommandHandler : VolleyballCommandHandler<SetInjuredSubstitutedInPlayerCommand>
    {
        public SetInjuredSubstitutedInPlayerCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(SetInjuredSubstitutedInPlayerCommand command)
        {
            var injury = Repository.Get<Injury>(command.FixtureId, command.InjuryId);
            // The player's SubstitutionItemId has to match an existing item, since the aggregate's
            // handler looks it up with First.
            injury.SubstituteInjuredPlayerIn(command.SubstitutionPlayer);
            Repository.Store(injury);
        }
    }
}
