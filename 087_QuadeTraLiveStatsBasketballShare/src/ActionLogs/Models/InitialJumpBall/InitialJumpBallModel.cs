/*
 * Represents the opening jump ball as a parent action whose two optional children, Won and Lost,
 * each hold an InitialJumpBallResultModel. GetChildren yields whichever are set, Won first, and
 * RemoveChild clears the matching slot. The constructor sets only id and game time and does not
 * assign TeamId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.InitialJumpBall;

[DataContract]
public sealed class InitialJumpBallModel : ParentGameAction
{
    public InitialJumpBallModel(int jumpBallId, InGameTimeModel inGameTimeModel)
    {
        Id = jumpBallId;
        InGameTime = inGameTimeModel;
    }

    [DataMember(Name = "won")]
    public InitialJumpBallResultModel? Won { get; set; }

    [DataMember(Name = "lost")]
    public InitialJumpBallResultModel? Lost { get; set; }

    public override ActionType ActionType => ActionType.InitialJumpBall;

    public override IEnumerable<ChildGameAction> GetChildren()
    {
        if (Won != null)
        {
            yield return Won;
        }

        if (Lost != null)
        {
            yield return Lost;
        }
    }

    /// <summary>
    /// Matching is by reference, and unlike shot removals no flag records that the result was
    /// dropped.
    /// </summary>
    public override void RemoveChild(ChildGameAction action)
    {
        if (ReferenceEquals(Won, action))
        {
            Won = null;
        }

        if (ReferenceEquals(Lost, action))
        {
            Lost = null;
        }
    }
}
