/*
 * Event ending the match with the end id, a gameset number, an optional winner and the ending
 * reason. The IGameProceedEvent members forward to the inherited VolleyballEvent time, sequence
 * number and metadata.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Match;

[DataContract]
public class MatchEndedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    /// <summary>
    /// Nullable, unlike GamesetEndedEvent.Winner. The constructor accepts null and stores it, so
    /// readers must handle a match end that names no winner.
    /// </summary>
    [DataMember(Name = "winner")]
    public TeamId? Winner { get; set; }

    [DataMember(Name = "reason")]
    public ReasonOfEnding Reason { get; set; }

    [DataMember(Name = "matchEndId")]
    public Guid MatchEndId { get; set; }

    public MatchEndedEvent()
    {
    }

    public MatchEndedEvent(Guid matchEndId, int gamesetNumber, TeamId? winner, ReasonOfEnding reason)
    {
        MatchEndId = matchEndId;
        GamesetNumber = gamesetNumber;
        Winner = winner;
        Reason = reason;
    }

    System.DateTime IGameProceedEvent.UtcEventTime { get { return base.UtcEventTime; } set { base.UtcEventTime = value; } }
    int IGameProceedEvent.SequenceNo { get { return base.SequenceNo; } set { base.SequenceNo = value; } }
    EventMetadata IGameProceedEvent.Metadata { get { return base.Metadata; } set { base.Metadata = value; } }
}
