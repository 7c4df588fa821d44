/*
 * Records a coin toss for a fixture. The handler reads the fixture's latest gameset and its game
 * setup, passes the gameset number, the command's toss type and both teams' current captain ids to
 * CoinToss.AddCoinToss, and stores the resulting aggregate.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CoinToss
{
    internal class AddCoinTossCommandHandler : VolleyballCommandHandler<AddCoinTossCommand>
    {
        public AddCoinTossCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(AddCoinTossCommand command)
        {
            var gameset = Repository.GetLastGamesetOrDefault(command.FixtureId);
            var gameSetup = Repository.GetStaticAggregate<GameSetup.GameSetup>(command.FixtureId);

            // Captain ids are captured here. ConfirmActionCommandHandler later copies them into
            // the game setup, unless the ruleset limits captain selection to the first set.
            var coinToss = CoinToss.AddCoinToss(command.FixtureId, command.Type, gameset.GamesetNumber,
                gameSetup.GetTeamCaptainId(TeamId.TeamOne), gameSetup.GetTeamCaptainId(TeamId.TeamTwo));
            
            Repository.Store(coinToss);
        }
    }
}
