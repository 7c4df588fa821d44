/*
 * Builds the child action for a blocked field goal. It takes ParentId, game time and court
 * location from the shot and sets TeamId to the Opponent() of the shooting team. Only a
 * FieldGoalModel is accepted, so a free throw cannot be given a block.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

[DataContract]
public sealed class BlockModel : ChildGameAction
{
    public BlockModel(int id, FieldGoalModel fieldGoal, PlayerModel player)
    {
        Id = id;
        Player = player;
        ParentId = fieldGoal.Id;
        InGameTime = fieldGoal.InGameTime;
        FieldLocation = fieldGoal.FieldLocation;
        TeamId = fieldGoal.TeamId.Opponent();
    }

    public override ActionType ActionType => ActionType.Block;
}
