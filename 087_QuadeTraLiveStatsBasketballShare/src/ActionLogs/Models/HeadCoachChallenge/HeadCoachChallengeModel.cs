/*
 * Represents a head coach challenge as a parent action that never owns children: GetChildren
 * returns an empty collection and RemoveChild ignores its argument. The constructor fixes id, game
 * time and challenging team, while Outcome and SubType are optional and set later through their
 * setters.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.HeadCoachChallenge;

[DataContract]
public sealed class HeadCoachChallengeModel : ParentGameAction
{
    public HeadCoachChallengeModel(int headCoachChallengeId, InGameTimeModel inGameTimeModel, TeamIdDto teamId)
    {
        Id = headCoachChallengeId;
        InGameTime = inGameTimeModel;
        TeamId = teamId;
    }

    public override ActionType ActionType => ActionType.HeadCoachChallenge;

    /// <remarks>
    /// Might be null while the h/c challenge is ongoing.
    /// </remarks>
    [DataMember(IsRequired = false, Name = "outcome")]
    public HeadCoachChallengeOutcome? Outcome { get; set; }

    /// <summary>
    /// Nullable and not required, so a challenge can be serialized before its kind is set.
    /// </summary>
    [DataMember(IsRequired = false, Name = "subType")]
    public HeadCoachChallengeSubType? SubType { get; set; }

    public override IEnumerable<ChildGameAction> GetChildren()
    {
        return [];
    }

    public override void RemoveChild(ChildGameAction action)
    {
    }
}
