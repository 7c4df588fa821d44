/*
 * Applies an edit to a stored coin toss. Unless the ruleset limits captain selection to the first
 * set and this toss belongs to a later set, it then copies the toss's captain ids into the
 * fixture's game setup.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CoinToss;

public class EditCoinTossActionCommandHandler : VolleyballCommandHandler<EditCoinTossCommand>
{
    public EditCoinTossActionCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(EditCoinTossCommand command)
    {
        var coinToss = Repository.Get<Domain.GameActions.CoinToss.CoinToss>(command.FixtureId, command.ActionId);
        coinToss.EditCoinTossAction(command.CoinToss, command.IsUserFlagged);
        Repository.Store(coinToss);

        // The edited toss is already stored, so this return keeps the edit; e.g. a set-3 toss
        // under a first-set-only rule leaves the game setup unchanged.
        if (Ruleset.IsCaptainSelectionEnabledForFirstSetOnly && coinToss.GamesetNumber != 1)
            return;

        var gameSetup = Repository.GetStaticAggregate<Domain.GameSetup.GameSetup>(command.FixtureId);
        gameSetup.UpdateCaptains(coinToss.TeamOneCaptainId, coinToss.TeamTwoCaptainId);
        Repository.Store(gameSetup);
    }
}
