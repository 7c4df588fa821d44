/*
 * Game action that records a VAR review: its outcome, its reason and the id of the action under
 * review. PenaltyAction and PenaltyShootoutKickAction each embed a Var directly, and other
 * commands reference one by id.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

[DataContract]
public class Var : GameAction
{
    /// <summary>
    /// Null when VAR ongoing.
    /// </summary>
    [DataMember(IsRequired = false, Name = "outcome")]
    public VarOutcome? Outcome { get; set; }

    /// <summary>
    /// Null when VAR ongoing.
    /// </summary>
    [DataMember(IsRequired = false, Name = "reason")]
    public VarReason? Reason { get; set; }

    /// <summary>
    /// Nullable and optional, so a review can exist without naming the action it examines.
    /// </summary>
    [DataMember(IsRequired = false, Name = "actionUnderReviewId")]
    public int? ActionUnderReviewId { get; set; }
}
