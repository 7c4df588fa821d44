/*
 * Event starting a gameset, pairing its number with the id of the start action. It exposes the
 * base event's time, sequence number and metadata through IGameProceedEvent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Gameset;

[DataContract]
public class GamesetStartedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    [DataMember(Name = "startGamesetActionId")]
    public Guid StartGamesetActionId { get; set; }

    public GamesetStartedEvent()
    {
    }

    public GamesetStartedEvent(int gamesetNumber, Guid startGamesetActionId)
    {
        GamesetNumber = gamesetNumber;
        StartGamesetActionId = startGamesetActionId;
    }

    /// <summary>
    /// Getter and setter both go to base, so a value written through the interface is read back
    /// from VolleyballEvent.
    /// </summary>
    System.DateTime IGameProceedEvent.UtcEventTime { get { return base.UtcEventTime; } set { base.UtcEventTime = value; } }
    int IGameProceedEvent.SequenceNo { get { return base.SequenceNo; } set { base.SequenceNo = value; } }
    EventMetadata IGameProceedEvent.Metadata { get { return base.Metadata; } set { base.Metadata = value; } }
}
