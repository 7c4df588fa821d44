/*
 * Records a timeout added in one numbered set, together with its timeout container. It implements
 * IGameProceedEvent explicitly, so its time, sequence number and metadata are reachable through
 * that interface. Each of those forwards to the same-named member inherited from VolleyballEvent,
 * so both views share one stored value.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Timeout;

[DataContract]
public class TimeoutAddedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }
    [DataMember(Name = "timeout")]
    public TimeoutContainer Timeout { get; set; }

    public TimeoutAddedEvent()
    {
    }

    public TimeoutAddedEvent(int gamesetNumber, TimeoutContainer timeout)
    {
        GamesetNumber = gamesetNumber;
        Timeout = timeout;
    }

    /// <summary>
    /// The explicit members are visible only through an IGameProceedEvent reference. Writes land in
    /// the inherited member.
    /// </summary>
    DateTime IGameProceedEvent.UtcEventTime
    {
        get => UtcEventTime;
        set => UtcEventTime = value;
    }

    int IGameProceedEvent.SequenceNo
    {
        get => SequenceNo;
        set => SequenceNo = value;
    }

    EventMetadata IGameProceedEvent.Metadata
    {
        get => Metadata;
        set => Metadata = value;
    }
}
