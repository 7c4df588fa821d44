/*
 * Records one team's choice on a stored coin toss and saves it; the toss throws when no winner has
 * been set yet.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CoinToss;

public class SetCoinTossTeamChoiceCommandHandler : VolleyballCommandHandler<SetCoinTossTeamChoiceCommand>
{
    public SetCoinTossTeamChoiceCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(SetCoinTossTeamChoiceCommand command)
    {
        var coinToss = Repository.GetOrDefault<Domain.GameActions.CoinToss.CoinToss>(command.FixtureId, command.CoinTossId);
        // An unknown coin toss id ends the command silently, without storing anything.
        if (coinToss == null) return;

        coinToss.SetCoinTossTeamChoices(command.TeamId, command.TeamChoice);
        Repository.Store(coinToss);
    }
}
