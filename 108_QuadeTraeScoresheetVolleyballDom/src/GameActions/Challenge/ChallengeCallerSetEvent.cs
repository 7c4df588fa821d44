/*
 * Sets who called a challenge; here the caller type is not marked nullable, unlike in the added
 * event, and it is serialized under caller.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Challenge;

[DataContract]
public class ChallengeCallerSetEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "caller")]
    public ChallengeCaller Caller { get; set; }

    public ChallengeCallerSetEvent() { }

    public ChallengeCallerSetEvent(ChallengeCaller caller)
    {
        Caller = caller;
    }
}
