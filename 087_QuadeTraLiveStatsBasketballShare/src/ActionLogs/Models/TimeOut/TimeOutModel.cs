/*
 * Records a timeout taken by one team as a parent action with a required subtype and two required
 * flags, IsBloodRule and IsCallReview. The constructor leaves both flags false, to be set
 * afterwards. GetChildren returns a shared empty array and RemoveChild does nothing, so a timeout
 * never owns children.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;
using TeamId = QuadeTra.LiveStats.Basketball.DataContracts.TeamIdDto;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.TimeOut;

[DataContract]
public sealed class TimeOutModel : ParentGameAction
{
    public TimeOutModel(int timeoutId, InGameTimeModel inGameTimeModel, TimeOutSubtype timeoutType, TeamId teamId)
    {
        Id = timeoutId;
        InGameTime = inGameTimeModel;
        TeamId = teamId;
        Subtype = timeoutType;
    }

    /// <summary>
    /// Has a public setter, so the subtype can change after construction.
    /// </summary>
    [DataMember(IsRequired = true, Name = "subtype")]
    public TimeOutSubtype Subtype { get; set; }

    [DataMember(IsRequired = true, Name = "isBloodRule")]
    public bool IsBloodRule { get; set; }

    [DataMember(IsRequired = true, Name = "isCallReview")]
    public bool IsCallReview { get; set; }

    public override ActionType ActionType => ActionType.Timeout;

    public override IEnumerable<ChildGameAction> GetChildren()
    {
        return Array.Empty<ChildGameAction>();
    }

    public override void RemoveChild(ChildGameAction action)
    {
    }
}
