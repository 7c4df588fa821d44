/*
 * Confirms the latest set of a fixture. It loads the last gameset and asks it to confirm, which
 * throws unless the set has ended, so the gameset is stored only after that check passes.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets
{
    public class ConfirmGamesetCommandHandler : VolleyballCommandHandler<ConfirmGamesetCommand>
    {
        public ConfirmGamesetCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }
        protected override void Execute(ConfirmGamesetCommand command)
        {
            var gameset = Repository.GetLastGamesetOrDefault(command.FixtureId);
            
            gameset.ConfirmGameset();

            Repository.Store(gameset);
        }
    }
}
