/*
 * Event initializing a gameset with its number and whether it is a tiebreak. IGameProceedEvent
 * time, sequence number and metadata are forwarded to the inherited VolleyballEvent members.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Gameset;

[DataContract]
public class GamesetInitializedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    [DataMember(Name = "isTiebreak")]
    public bool IsTiebreak { get; set; }

    public GamesetInitializedEvent()
    {
    }

    /// <summary>
    /// The parameter is named number but fills GamesetNumber, which is serialized as gamesetNumber.
    /// </summary>
    public GamesetInitializedEvent(int number, bool isTiebreak)
    {
        GamesetNumber = number;
        IsTiebreak = isTiebreak;
    }

    System.DateTime IGameProceedEvent.UtcEventTime { get { return base.UtcEventTime; } set { base.UtcEventTime = value; } }
    int IGameProceedEvent.SequenceNo { get { return base.SequenceNo; } set { base.SequenceNo = value; } }
    EventMetadata IGameProceedEvent.Metadata { get { return base.Metadata; } set { base.Metadata = value; } }
}
