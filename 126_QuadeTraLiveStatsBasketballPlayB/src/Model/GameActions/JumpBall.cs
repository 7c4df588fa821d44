/*
 * Represents an initial jump ball as a parent action with up to two JumpBallResult children, one
 * for the winning side and one for the losing side. Each child keeps a back reference to the
 * parent so GetParent can walk up the tree. A result's text depends on IsWon and on whether the
 * game type is Practice, which uses tap-off wording.
 */
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.InitialJumpBall;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;

public sealed class JumpBall : GameAction
{
    public JumpBall(InitialJumpBallModel jumpBallModel)
        : base(jumpBallModel)
    {
        // Either side may be missing from the model. When both are present, the Won child is added
        // before the Lost child.
        if (jumpBallModel.Won != null)
        {
            AddChild(new JumpBallResult(jumpBallModel.Won, this));
        }

        if (jumpBallModel.Lost != null)
        {
            AddChild(new JumpBallResult(jumpBallModel.Lost, this));
        }
    }
}

public sealed class JumpBallResult : GameAction
{
    private readonly JumpBall _jumpBall;

    public JumpBallResult(InitialJumpBallResultModel model, JumpBall jumpBall)
         : base(model)
    {
        _jumpBall = jumpBall;
        // Any subtype other than Won counts as lost.
        IsWon = model.Subtype == InitialJumpBallSubtype.Won;
    }

    public bool IsWon { get; }

    public override string GetShortDisplayString()
    {
        return Resources.JumpBallShort;
    }

    public override GameAction GetParent()
    {
        // The parent always comes from the constructor argument. JumpBall passes itself, so this
        // is not null on that path.
        return _jumpBall!;
    }

    public override string GetDisplayString(DataContracts.GameTypeDto gameType = DataContracts.GameTypeDto.Basketball)
    {
        // Practice games get the tap-off texts. Every other game type gets the jump ball texts.
        if (gameType == DataContracts.GameTypeDto.Practice)
        {
            return IsWon
            ? Resources.JumpballTapOffWon
            : Resources.JumpballTapOffLost;
        }
        else
        {
            return IsWon
            ? Resources.JumpBallWon
            : Resources.JumpBallLost;
        }
    }
}
