/*
 * Holds one side's result of the opening jump ball as a child action. It receives the parent id
 * and game time as plain values instead of reading them from a parent object, and it assigns no
 * team or court location.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.InitialJumpBall;

[DataContract]
public sealed class InitialJumpBallResultModel : ChildGameAction
{
    public InitialJumpBallResultModel(int id, InGameTimeModel gameTime, int parentId, InitialJumpBallSubtype type)
    {
        Id = id;
        Subtype = type;
        ParentId = parentId;
        InGameTime = gameTime;
    }

    [DataMember(Name = "subtype")]
    public InitialJumpBallSubtype Subtype { get; set; }

    public override ActionType ActionType => ActionType.InitialJumpBallResult;
}
