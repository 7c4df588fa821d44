/*
 * Sets the reason for a challenge as one field serialized under reason, and is marked as a
 * game-proceed event like the other challenge set events.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Challenge;

[DataContract]
public class ChallengeReasonSetEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "reason")]
    public ChallengeReason Reason { get; set; }

    public ChallengeReasonSetEvent() { }

    public ChallengeReasonSetEvent(ChallengeReason reason)
    {
        Reason = reason;
    }
}
