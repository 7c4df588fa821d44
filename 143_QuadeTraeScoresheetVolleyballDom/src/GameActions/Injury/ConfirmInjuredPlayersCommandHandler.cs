/*
 * Marks the injured players of one stored injury as confirmed: the injury is loaded by fixture and
 * injury id, confirmed, then stored again.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Injury;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Injury
{
    public class
        ConfirmInjuredPlayersCommandHandler : VolleyballCommandHandler<ConfirmInjuredPlayersCommand>
    {
        public ConfirmInjuredPlayersCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(ConfirmInjuredPlayersCommand command)
        {
            var injury =
                Repository.Get<Injury>(command.FixtureId, command.InjuryId);
            // Repeating this command is harmless, because the aggregate publishes no event once it
            // is already confirmed.
            injury.ConfirmInjuredPlayers();
            Repository.Store(injury);
        }
    }
}
