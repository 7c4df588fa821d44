/*
 * Loads the coin toss named by the command and asks it to set the given team's captain, which
 * publishes an event only when the player differs from the current captain, then stores the
 * aggregate.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CoinToss;

public class SetCoinTossCaptainCommandHandler : VolleyballCommandHandler<SetCoinTossCaptainCommand>
{
    public SetCoinTossCaptainCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(SetCoinTossCaptainCommand command)
    {
        var coinToss = Repository.GetOrDefault<Domain.GameActions.CoinToss.CoinToss>(command.FixtureId, command.CoinTossId);
        coinToss.SetCaptain(command.TeamId, command.PlayerId);
        Repository.Store(coinToss);
    }
}
