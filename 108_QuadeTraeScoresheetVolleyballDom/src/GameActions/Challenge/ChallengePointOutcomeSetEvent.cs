/*
 * Sets the point outcome of a challenge, serialized under pointOutcome and kept apart from the
 * overall outcome that ChallengeOutcomeSetEvent sets; it is a game-proceed event.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Challenge;

[DataContract]
public class ChallengePointOutcomeSetEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "pointOutcome")]
    public ChallengePointOutcome PointOutcome { get; set; }

    public ChallengePointOutcomeSetEvent() { }

    public ChallengePointOutcomeSetEvent(ChallengePointOutcome pointOutcome)
    {
        PointOutcome = pointOutcome;
    }
}
