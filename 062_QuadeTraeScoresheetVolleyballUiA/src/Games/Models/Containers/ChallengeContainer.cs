/*
 * Carries a challenge's caller, reason, outcome and point outcome as plain values. Unlike the
 * nullable fields of ChallengeAction, each one here always holds an enum value, the default if
 * unset.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;

[DataContract]
public class ChallengeContainer : ActionContainerBase
{
    [DataMember(Name = "caller")]
    public ChallengeCaller Caller { get; set; }

    [DataMember(Name = "reason")]
    public ChallengeReason Reason { get; set; }

    [DataMember(Name = "outcome")]
    public ChallengeOutcome Outcome { get; set; }

    [DataMember(Name = "pointOutcome")]
    public ChallengePointOutcome PointOutcome { get; set; }
}
