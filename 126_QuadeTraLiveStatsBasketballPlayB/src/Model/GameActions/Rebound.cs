/*
 * Represents a rebound, optionally linked to the shot it followed, which becomes its parent in the
 * action tree. The IsDeadBall and IsDefensive flags select one of four full labels and one of four
 * short labels. The rebound also adds to one of two counters in the stats summary. Its game
 * summary text shows the running total for the matching counter.
 */
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;

public sealed class Rebound : GameAction
{
    private readonly Shot? _shot;

    public Rebound(ReboundModel reboundModel, Shot? shot)
        : base(reboundModel)
    {
        _shot = shot;
        IsDeadBall = reboundModel.IsDeadBall;
        IsDefensive = reboundModel.IsDefensive;
    }

    public bool IsDefensive { get; }
    public bool IsDeadBall { get; }

    public override string GetDisplayString(DataContracts.GameTypeDto gameType = DataContracts.GameTypeDto.Basketball)
    {
        // Dead ball is checked first, so the dead-ball labels take priority. The defensive or
        // offensive choice is made only within each branch.
        if (IsDeadBall)
        {
            return IsDefensive ? Resources.DeadBallDefensiveRebound : Resources.DeadBallOffensiveRebound;
        }

        return IsDefensive ? Resources.DefensiveRebound : Resources.OffensiveRebound;
    }

    public override string GetShortDisplayString()
    {
        if (IsDeadBall)
        {
            return IsDefensive ? Resources.DeadBallDefensiveReboundShort : Resources.DeadBallOffensiveReboundShort;
        }

        return IsDefensive ? Resources.DefensiveReboundShort : Resources.OffensiveReboundShort;
    }
    
    public override string GetGameSummaryDisplayString()
    {
        if (IsDeadBall)
        {
            // Dead-ball rebounds always show the team total, even when a player summary exists.
            return $"({StatsSummaryForTeam.DeadBallReboundsCount})";
        }

        // Live rebounds show the player's count when there is one and otherwise the team's. For
        // example, a team-only rebound with a team ReboundsCount of 12 shows "(12)".
        var reboundsCount = StatsSummaryForPlayer?.ReboundsCount ?? StatsSummaryForTeam.ReboundsCount;
        return $"({reboundsCount})";
    }

    public override GameAction? GetParent()
    {
        // Returns null when the rebound was created without a shot.
        return _shot;
    }

    internal override StatsSummary ConvertToStatsSummary()
    {
        // Exactly one counter is 1. A live rebound adds to ReboundsCount, and a dead-ball rebound
        // adds only to DeadBallReboundsCount.
        return new StatsSummary
        {
            ReboundsCount = IsDeadBall == false ? 1 : 0,
            DeadBallReboundsCount = IsDeadBall == true ? 1 : 0
        };
    }
}
