/*
 * Event confirming the match, identified by a matchEndId of the same name that MatchEndedEvent
 * carries. It holds no other data and forwards IGameProceedEvent's time, sequence number and
 * metadata to VolleyballEvent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Match;

[DataContract]
public class MatchConfirmedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "matchEndId")]
    public Guid MatchEndId { get; set; }

    public MatchConfirmedEvent()
    {
    }

    public MatchConfirmedEvent(Guid matchEndId)
    {
        MatchEndId = matchEndId;
    }

    System.DateTime IGameProceedEvent.UtcEventTime { get { return base.UtcEventTime; } set { base.UtcEventTime = value; } }
    int IGameProceedEvent.SequenceNo { get { return base.SequenceNo; } set { base.SequenceNo = value; } }
    EventMetadata IGameProceedEvent.Metadata { get { return base.Metadata; } set { base.Metadata = value; } }
}
