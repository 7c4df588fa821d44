/*
 * Loads the coin toss, clears the given team's captain and stores the aggregate afterwards; the
 * toss publishes nothing when that captain is already unset.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CoinToss;

public class UnsetCoinTossCaptainCommandHandler : VolleyballCommandHandler<UnsetCoinTossCaptainCommand>
{
    public UnsetCoinTossCaptainCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(UnsetCoinTossCaptainCommand command)
    {
        var coinToss = Repository.GetOrDefault<Domain.GameActions.CoinToss.CoinToss>(command.FixtureId, command.CoinTossId);
        coinToss.UnsetCaptain(command.TeamId);
        Repository.Store(coinToss);
    }
}
