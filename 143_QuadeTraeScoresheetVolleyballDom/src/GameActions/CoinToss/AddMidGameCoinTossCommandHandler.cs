/*
 * Records a mid-game coin toss from only its winning team. The handler looks up the fixture's
 * latest gameset and the game setup, builds the toss with that gameset's number and both teams'
 * current captain ids, and stores it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CoinToss
{
    public class AddMidGameCoinTossCommandHandler : VolleyballCommandHandler<AddMidGameCoinTossCommand>
    {
        public AddMidGameCoinTossCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(AddMidGameCoinTossCommand command)
        {
            var gameset = Repository.GetLastGamesetOrDefault(command.FixtureId);
            var gameSetup = Repository.GetStaticAggregate<GameSetup.GameSetup>(command.FixtureId);

            // Captains come from the game setup, not from the command.
            var coinToss = CoinToss.AddMidGameCoinToss (command.FixtureId, command.WinnerTeamId, gameset.GamesetNumber, 
                gameSetup.GetTeamCaptainId(Shared.TeamId.TeamOne), gameSetup.GetTeamCaptainId(Shared.TeamId.TeamTwo));
            
            Repository.Store(coinToss);
        }
    }
}
