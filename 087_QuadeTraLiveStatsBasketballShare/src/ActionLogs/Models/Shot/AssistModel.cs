/*
 * Builds the child action that credits an assist on a scoring action. It takes ParentId, game
 * time, court location and team straight from that parent, so the assisting player is recorded on
 * the shooter's team. The parent must be non-null.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

[DataContract]
public sealed class AssistModel : ChildGameAction
{
    public AssistModel(int id, ScoringActionModel fieldGoal, PlayerModel player)
    {
        Id = id;
        Player = player;
        ParentId = fieldGoal.Id;
        InGameTime = fieldGoal.InGameTime;
        FieldLocation = fieldGoal.FieldLocation;
        TeamId = fieldGoal.TeamId;
    }

    public override ActionType ActionType => ActionType.Assist;
}
