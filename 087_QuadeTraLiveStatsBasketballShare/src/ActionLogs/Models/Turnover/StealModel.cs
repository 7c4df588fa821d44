/*
 * Builds a steal as a child action of a turnover. It takes its own id and player and records the
 * turnover's id as its parent. It then copies the turnover's common attributes with the
 * opposite-team flag set.
 */
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;

[DataContract]
public sealed class StealModel : ChildGameAction
{
    public StealModel(int stealId, TurnoverModel turnover, PlayerModel player)
    {
        Id = stealId;
        Player = player;
        ParentId = turnover.Id;
        CopyCommonAttributes(turnover, isTeamOpposite: true);
    }

    public override ActionType ActionType => ActionType.Steal;
}
