/*
 * Records a challenge raised in a given set against an earlier action, which is named by its id;
 * as a game-proceed event it also exposes fixture, time, sequence and metadata from its base.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Challenge;

[DataContract]
public class ChallengeAddedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }
    
    [DataMember(Name = "challengedActionId")]
    public Guid ChallengedActionId { get; set; }

    [DataMember(Name = "caller")]
    public ChallengeCaller? Caller { get; set; }
    
    public ChallengeAddedEvent() { }
    
    /// <summary>
    /// Caller defaults to null when it is not passed.
    /// </summary>
    public ChallengeAddedEvent(int gamesetNumber, Guid challengedActionId, ChallengeCaller? caller = null)
    {
        GamesetNumber = gamesetNumber;
        ChallengedActionId = challengedActionId;
        Caller = caller;
    }
}
