/*
 * Records a jump ball situation as a parent action that carries a required Reason and never owns
 * children: GetChildren returns Array.Empty and RemoveChild does nothing. The constructor sets id,
 * game time and reason but leaves TeamId and FieldLocation unassigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.JumpBallSituation;

[DataContract]
public sealed class JumpBallSituationModel : ParentGameAction
{
    public JumpBallSituationModel(int jumpBallId, InGameTimeModel inGameTimeViewModel, JumpBallSituationReason reason)
    {
        Id = jumpBallId;
        InGameTime = inGameTimeViewModel;
        Reason = reason;
    }

    /// <summary>
    /// Has a public setter, so the reason can change after construction.
    /// </summary>
    [DataMember(IsRequired = true, Name = "reason")]
    public JumpBallSituationReason Reason { get; set; }

    public override ActionType ActionType => ActionType.JumpBallSituation;

    public override IEnumerable<ChildGameAction> GetChildren()
    {
        return Array.Empty<ChildGameAction>();
    }

    public override void RemoveChild(ChildGameAction action)
    {
    }
}
