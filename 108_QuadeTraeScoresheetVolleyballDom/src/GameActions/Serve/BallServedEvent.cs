/*
 * Records a serve within a known rally, with the server's id and position, and implements both
 * IGameProceedEvent and IRallyActionAddedEvent. RallyId here is a required Guid, unlike the
 * nullable rally link on point events.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Serve;

[DataContract]
public sealed class BallServedEvent : VolleyballEvent, IGameProceedEvent, IRallyActionAddedEvent
{
    [DataMember(Name = "serverId")]
    public long ServerId { get; set; }

    [DataMember(Name = "serverPosition")]
    public int ServerPosition { get; set; }

    [DataMember(Name = "rallyId")]
    public Guid RallyId { get; set; }

    public BallServedEvent()
    {
    }

    public BallServedEvent(Guid rallyId, long serverId, int serverPosition)
    {
        RallyId = rallyId;
        ServerId = serverId;
        ServerPosition = serverPosition;
    }

    #region Explicit Interface Implementations
    /// <summary>
    /// Explicit members forward the time, sequence number and metadata to the base, so both views
    /// share one value.
    /// </summary>
    DateTime IGameProceedEvent.UtcEventTime
    {
        get => base.UtcEventTime;
        set => base.UtcEventTime = value;
    }

    int IGameProceedEvent.SequenceNo
    {
        get => base.SequenceNo;
        set => base.SequenceNo = value;
    }

    EventMetadata IGameProceedEvent.Metadata
    {
        get => base.Metadata;
        set => base.Metadata = value;
    }
    #endregion

}
