/*
 * Sets the winner on a stored coin toss. The toss ignores an unchanged winner or any mid-game
 * toss, and otherwise clears both teams' choices.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CoinToss;

class SetCoinTossWinnerCommandHandler : VolleyballCommandHandler<SetCoinTossWinnerCommand>
{
    public SetCoinTossWinnerCommandHandler(IVolleyballRepository repository) 
        : base(repository)
    {
    }

    protected override void Execute(SetCoinTossWinnerCommand command)
    {
        var coinToss = Repository.GetOrDefault<Domain.GameActions.CoinToss.CoinToss>(command.FixtureId, command.CoinTossId);
        // An unknown coin toss id is ignored, and nothing is stored.
        if (coinToss == null) return;

        coinToss.SetCoinTossWinner(command.WinnerTeamId);
        Repository.Store(coinToss);
    }
}
