/*
 * Sets a challenge's outcome as a single serialized field; like the other challenge set events, it
 * is a game-proceed event.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Challenge;

[DataContract]
public class ChallengeOutcomeSetEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "outcome")]
    public ChallengeOutcome Outcome { get; set; }

    public ChallengeOutcomeSetEvent() { }

    public ChallengeOutcomeSetEvent(ChallengeOutcome outcome)
    {
        Outcome = outcome;
    }
}
