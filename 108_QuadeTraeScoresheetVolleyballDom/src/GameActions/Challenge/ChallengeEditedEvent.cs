/*
 * Records an edit to a challenge and carries the whole challenge container; the user-flagged
 * choice goes to the base constructor rather than being stored here.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Challenge;

[DataContract]
public class ChallengeEditedEvent : ActionEditedEventBase
{
    [DataMember(Name = "challenge")]
    public ChallengeContainer Challenge { get; set; }

    public ChallengeEditedEvent() { }

    public ChallengeEditedEvent(ChallengeContainer challenge,bool isUserFlagged) : base(isUserFlagged)
    {
        this.Challenge = challenge;
    }
}
