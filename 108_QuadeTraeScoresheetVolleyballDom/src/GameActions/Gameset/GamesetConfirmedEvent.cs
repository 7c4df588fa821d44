/*
 * Event confirming a gameset, carrying its number and the id of the action that ended it. It
 * exposes time, sequence number and metadata through IGameProceedEvent by forwarding to
 * VolleyballEvent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Gameset;

[DataContract]
public class GamesetConfirmedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    /// <summary>
    /// Same property and serialized name as in GamesetEndedEvent, which links the confirmation to
    /// that end action.
    /// </summary>
    [DataMember(Name = "endGamesetActionId")]
    public Guid EndGamesetActionId { get; set; }

    public GamesetConfirmedEvent()
    {
    }

    public GamesetConfirmedEvent(int gamesetNumber, Guid endGamesetActionId)
    {
        GamesetNumber = gamesetNumber;
        EndGamesetActionId = endGamesetActionId;
    }

    System.DateTime IGameProceedEvent.UtcEventTime { get { return base.UtcEventTime; } set { base.UtcEventTime = value; } }
    int IGameProceedEvent.SequenceNo { get { return base.SequenceNo; } set { base.SequenceNo = value; } }
    EventMetadata IGameProceedEvent.Metadata { get { return base.Metadata; } set { base.Metadata = value; } }
}
