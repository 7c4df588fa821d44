/*
 * Represents a jump ball situation. It stores the model's reason as Type, and its display text
 * depends only on the game type: tap-off wording for Practice, jump ball wording otherwise.
 */
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.JumpBallSituation;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;

public sealed class JumpBallSituation : GameAction
{
    public JumpBallSituation(JumpBallSituationModel jumpBallSituationModel) : base(jumpBallSituationModel)
    {
        Type = jumpBallSituationModel.Reason;
    }
    public JumpBallSituationReason Type { get; }

    public override string GetDisplayString(DataContracts.GameTypeDto gameType = DataContracts.GameTypeDto.Basketball)
    {
        if (gameType == DataContracts.GameTypeDto.Practice)
        {
            return Resources.JumpballTapOff;
        }
        else
        {
            return Resources.JumpBallSituation;
        }
    }
}
