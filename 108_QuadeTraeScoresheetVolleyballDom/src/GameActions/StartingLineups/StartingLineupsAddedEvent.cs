/*
 * Records the starting lineups added for one numbered set, and the lineup container is optional.
 * The class implements IGameProceedEvent explicitly, so code holding that interface reads and
 * writes the event time, sequence number and metadata. Each of those forwards to the member of the
 * same name inherited from VolleyballEvent.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.StartingLineups;

[DataContract]
public class StartingLineupsAddedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }
    [DataMember(Name = "startingLineup")]
    public StartingLineupContainer StartingLineup { get; set; }

    public StartingLineupsAddedEvent()
    {
    }

    /// <summary>
    /// startingLineup defaults to null, so a caller can record the set number alone.
    /// </summary>
    public StartingLineupsAddedEvent(int setNumber, StartingLineupContainer startingLineup = null)
    {
        GamesetNumber = setNumber;
        StartingLineup = startingLineup;
    }

    /// <summary>
    /// These explicit members are reachable only through an IGameProceedEvent reference, and they
    /// store into the inherited member, so both views always show one value.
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
