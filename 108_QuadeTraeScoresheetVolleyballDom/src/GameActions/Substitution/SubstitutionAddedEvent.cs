/*
 * Marks a substitution added in one numbered set, and it holds no data beyond that set number and
 * the inherited members. Through explicit IGameProceedEvent members it exposes the event time,
 * sequence number and metadata, and each one forwards to the inherited VolleyballEvent member.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Substitution;

[DataContract]
public class SubstitutionAddedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "gamesetNumber")] public int GamesetNumber { get; set; }

    public SubstitutionAddedEvent()
    {
    }

    public SubstitutionAddedEvent(int gamesetNumber)
    {
        GamesetNumber = gamesetNumber;
    }

    /// <summary>
    /// Reads and writes the inherited value, so the interface view and the class view cannot
    /// differ.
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
