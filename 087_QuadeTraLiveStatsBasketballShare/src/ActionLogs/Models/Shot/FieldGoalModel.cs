/*
 * Models a field goal attempt as a scoring action whose required court location decides its point
 * value. Its children are held in nullable properties and yielded in the order assist, block,
 * rebound. RemoveChild clears the one that matches by reference and sets the paired No* flag to
 * true, so a removed child is recorded as explicitly absent rather than merely unset.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

[DataContract]
public sealed class FieldGoalModel : ScoringActionModel
{
    [DataMember(IsRequired = true, Name = "subtype")]
    public FieldGoalSubtype Subtype { get; set; }

    [DataMember(IsRequired = true, Name = "isFastBreak")]
    public bool IsFastBreak { get; set; }

    [DataMember(Name = "isScoringChanged")]
    public bool IsScoreChanged { get; set; }

    [DataMember(Name = "isTeamChanged")]
    public bool IsTeamChanged { get; set; }

    [DataMember(Name = "isLocationChanged")]
    public bool IsLocationChanged { get; set; }

    [DataMember(Name = "block")]
    public BlockModel? Block { get; set; }

    [DataMember(Name = "noBlock")]
    public bool? NoBlock { get; set; }

    /// <summary>
    /// Required, so an object initializer must set it; Points dereferences it on every read.
    /// </summary>
    public override required ActionPositionModel FieldLocation { get; set; }

    /// <summary>
    /// Only a location whose ScoringPoints equals Two is worth 2; any other value of that enum
    /// yields 3.
    /// </summary>
    public override int Points => FieldLocation.ScoringPoints != ScoringPointsDto.Two ? 3 : 2;
    public override ActionType ActionType => ActionType.FieldGoal;

    public override IEnumerable<ChildGameAction> GetChildren()
    {
        if (Assist != null)
        {
            yield return Assist;
        }

        if (Block != null)
        {
            yield return Block;
        }

        if (Rebound != null)
        {
            yield return Rebound;
        }
    }

    public override void RemoveChild(ChildGameAction action)
    {
        if (ReferenceEquals(Assist, action))
        {
            Assist = null;
            NoAssist = true;
        }

        if (ReferenceEquals(Block, action))
        {
            Block = null;
            NoBlock = true;
        }

        if (ReferenceEquals(Rebound, action))
        {
            Rebound = null;
            NoRebound = true;
        }
    }
}
