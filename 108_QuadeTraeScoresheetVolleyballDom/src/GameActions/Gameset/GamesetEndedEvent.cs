/*
 * Event ending a gameset with its number, the winning team, the ending reason and the id of the
 * end action. GamesetConfirmedEvent carries the same end-action id. The IGameProceedEvent members
 * forward to the inherited VolleyballEvent state.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Gameset;

[DataContract]
public class GamesetEndedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    /// <summary>
    /// Non-nullable, unlike MatchEndedEvent.Winner, so every ended gameset names a winner.
    /// </summary>
    [DataMember(Name = "winner")]
    public TeamId Winner { get; set; }

    [DataMember(Name = "reason")]
    public ReasonOfEnding Reason { get; set; }

    [DataMember(Name = "endGamesetActionId")]
    public Guid EndGamesetActionId { get; set; }

    public GamesetEndedEvent()
    {
    }

    /// <summary>
    /// Parameter order differs from property order: reason comes last.
    /// </summary>
    public GamesetEndedEvent(int gamesetNumber, TeamId winner, Guid endGamesetActionId, ReasonOfEnding reason)
    {
        GamesetNumber = gamesetNumber;
        Winner = winner;
        EndGamesetActionId = endGamesetActionId;
        Reason = reason;
    }

    System.DateTime IGameProceedEvent.UtcEventTime { get { return base.UtcEventTime; } set { base.UtcEventTime = value; } }
    int IGameProceedEvent.SequenceNo { get { return base.SequenceNo; } set { base.SequenceNo = value; } }
    EventMetadata IGameProceedEvent.Metadata { get { return base.Metadata; } set { base.Metadata = value; } }
}
