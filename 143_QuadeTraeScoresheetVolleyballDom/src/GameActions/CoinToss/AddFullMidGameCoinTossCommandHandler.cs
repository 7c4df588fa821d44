/*
 * Records a mid-game coin toss whose details arrive complete in the command. The handler takes the
 * number of the fixture's latest gameset, hands it with the command's toss data to
 * CoinToss.AddFullMidGameCoinToss, and stores the returned aggregate.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CoinToss
{
    public class AddFullMidGameCoinTossCommandHandler : VolleyballCommandHandler<AddFullMidGameCoinTossCommand>
    {
        public AddFullMidGameCoinTossCommandHandler(IVolleyballRepository repository) : base(repository)
        {
            
        }

        protected override void Execute(AddFullMidGameCoinTossCommand command)
        {
            var gameset = Repository.GetLastGamesetOrDefault(command.FixtureId);
            var coinTossWithGamesetId = CoinToss.AddFullMidGameCoinToss(command.FixtureId, gameset.GamesetNumber, command.CoinToss);
            
            Repository.Store(coinTossWithGamesetId);
        }
    }
}
