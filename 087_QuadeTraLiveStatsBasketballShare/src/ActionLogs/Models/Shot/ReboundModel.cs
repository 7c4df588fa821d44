/*
 * Records a rebound as a child action that keeps a reference to the shot it follows. IsDefensive
 * is computed on each read by comparing the rebound's team with that shot's team, so a Team2
 * rebound of a Team1 shot is defensive. Shot must be assigned first.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

[DataContract]
public sealed class ReboundModel : ChildGameAction
{
    [DataMember(IsRequired = true, Name = "isDefensive")]
    public bool IsDefensive => TeamId != Shot.TeamId;

    [DataMember(IsRequired = true, Name = "isDeadBall")]
    public bool IsDeadBall { get; set; }

    [DataMember(IsRequired = true, Name = "isAddedBySystem")]
    public bool IsAddedBySystem { get; set; }

    [DataMember(IsRequired = true, Name = "shot")]
    public ScoringActionModel Shot { get; set; }

    public override ActionType ActionType => ActionType.Rebound;
}
