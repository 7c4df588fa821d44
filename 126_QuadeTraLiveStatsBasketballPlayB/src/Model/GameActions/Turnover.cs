/*
 * Represents a turnover, which is built in one of two ways. From a turnover model, it copies the
 * subtype and may create a Steal child that points back to this turnover. From an offensive foul
 * model, its subtype is fixed to Offensive and the foul becomes its parent. Each turnover adds one
 * to TurnoversCount. Its summary shows the player's total when there is one and otherwise the
 * team's.
 */
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;

public sealed class Turnover : GameAction
{
    /// <summary>
    /// Set only by the offensive-foul constructor. It stays null for turnovers built from a
    /// TurnoverModel, so GetParent returns null for them.
    /// </summary>
    public Foul? Foul { get; }

    public Turnover(TurnoverModel turnoverModel)
        : base(turnoverModel)
    {
        Type = turnoverModel.Subtype;
        // The steal is attached as a child, with this turnover passed in as its parent.
        if (turnoverModel.Steal != null)
        {
            AddChild(new Steal(turnoverModel.Steal, this));
        }
    }

    public Turnover(OffensiveFoulTurnoverModel turnoverModel, Foul foul)
        : base(turnoverModel)
    {
        // The subtype is fixed here rather than read from the model, and this path never creates a
        // Steal child.
        Type = TurnoverSubtype.Offensive;
        Foul = foul;
    }

    /// <summary>
    /// The internal setter lets code in the same assembly change the subtype after construction,
    /// which changes the label chosen by GetDisplayString.
    /// </summary>
    public TurnoverSubtype Type { get; internal set; }

    public override string GetDisplayString(DataContracts.GameTypeDto gameType = DataContracts.GameTypeDto.Basketball)
    {
        // Each listed subtype adds its localized label after the Turnover label, separated by one
        // space. Any unlisted value shows the bare Turnover label with no trailing space.
        return Type switch
        {
            TurnoverSubtype.BackCourt => Resources.Turnover + " " + Resources.TurnoverTypeBackCourt,
            TurnoverSubtype.BadPass => Resources.Turnover + " " + Resources.TurnoverTypeBadPass,
            TurnoverSubtype.BallHandling => Resources.Turnover + " " + Resources.TurnoverTypeBallHandling,
            TurnoverSubtype.DoubleDribble => Resources.Turnover + " " + Resources.TurnoverTypeDoubleDribble,
            TurnoverSubtype.Offensive => Resources.Turnover + " " + Resources.TurnoverTypeOffensive,
            TurnoverSubtype.OffensiveGoalTending => Resources.Turnover + " " + Resources.TurnoverTypeOffensiveGoalTending,
            TurnoverSubtype.OutOfBounds => Resources.Turnover + " " + Resources.TurnoverTypeOutofBounds,
            TurnoverSubtype.OverAndBack => Resources.Turnover + " " + Resources.TurnoverTypeOverAndBack,
            TurnoverSubtype.ShotClock => Resources.Turnover + " " + Resources.TurnoverTypeShotClock,
            TurnoverSubtype.Travel => Resources.Turnover + " " + Resources.TurnoverTypeTravel,
            TurnoverSubtype.Sec3 => Resources.Turnover + " " + Resources.TurnoverTypeSec3,
            TurnoverSubtype.Sec5 => Resources.Turnover + " " + Resources.TurnoverTypeSec5,
            TurnoverSubtype.Sec8 => Resources.Turnover + " " + Resources.TurnoverTypeSec8,
            TurnoverSubtype.Sec24 => Resources.Turnover + " " + Resources.TurnoverTypeSec24,
            TurnoverSubtype.LostBall => Resources.Turnover + " " + Resources.TurnoverTypeLostBall,
            TurnoverSubtype.Dribbling => Resources.Turnover + " " + Resources.TurnoverTypeDribbling,
            TurnoverSubtype.Sec10BackCourt => Resources.Turnover + " " + Resources.TurnoverType10SecBackCourt,
            TurnoverSubtype.LaneViolation => Resources.Turnover + " " + Resources.TurnoverTypeLaneViolation,
            _ => Resources.Turnover,
        };
    }

    public override string GetShortDisplayString()
    {
        return Resources.TurnoverShort;
    }

    public override GameAction? GetParent()
    {
        return Foul;
    }

    public override string GetGameSummaryDisplayString()
    {
        // Falls back to the team summary when no player summary exists. For example, a team-only
        // turnover with a team count of 7 shows "(7)".
        var turnoversCount = StatsSummaryForPlayer?.TurnoversCount ?? StatsSummaryForTeam.TurnoversCount;
        return $"({turnoversCount})";
    }

    internal override StatsSummary ConvertToStatsSummary() => new StatsSummary { TurnoversCount = 1 };
}
