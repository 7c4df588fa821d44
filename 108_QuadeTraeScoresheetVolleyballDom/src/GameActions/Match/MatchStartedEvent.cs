/*
 * Event starting the match, identified only by a match start id. IGameProceedEvent's time,
 * sequence number and metadata are read and written through the inherited VolleyballEvent members.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Match;

[DataContract]
public class MatchStartedEvent : VolleyballEvent, IGameProceedEvent
{
    /// <summary>
    /// Serialized as matchStartId; changing the Name stops data written under the old name from
    /// mapping back.
    /// </summary>
    [DataMember(Name = "matchStartId")]
    public Guid MatchStartId { get; set; }

    public MatchStartedEvent()
    {
    }

    public MatchStartedEvent(Guid matchStartId)
    {
        MatchStartId = matchStartId;
    }

    System.DateTime IGameProceedEvent.UtcEventTime { get { return base.UtcEventTime; } set { base.UtcEventTime = value; } }
    int IGameProceedEvent.SequenceNo { get { return base.SequenceNo; } set { base.SequenceNo = value; } }
    EventMetadata IGameProceedEvent.Metadata { get { return base.Metadata; } set { base.Metadata = value; } }
}
