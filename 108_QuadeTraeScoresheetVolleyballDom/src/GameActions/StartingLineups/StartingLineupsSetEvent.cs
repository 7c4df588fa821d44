/*
 * Sets the starting lineups from one container, without a set number. Like the other
 * IGameProceedEvent events, it maps that interface's time, sequence number and metadata onto the
 * members inherited from VolleyballEvent.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.StartingLineups;

[DataContract]
public class StartingLineupsSetEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "startingLineup")] public StartingLineupContainer StartingLineup { get; set; }

    public StartingLineupsSetEvent()
    {
    }

    public StartingLineupsSetEvent(StartingLineupContainer startingLineup)
    {
        StartingLineup = startingLineup;
    }

    /// <summary>
    /// Each accessor passes straight through, so a value written through the interface is the
    /// inherited value, and the reverse also holds.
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
