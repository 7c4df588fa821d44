/*
 * Records the kind of medical assistance that was chosen. Unlike the added event, the kind here is
 * not nullable, so it always holds a value, which is the type's default when the empty constructor
 * is used.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;

[DataContract]
public class MedicalAssistanceTypeSetEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "medicalAssistanceType")]
    public MedicalAssistanceType MedicalAssistanceType { get; set; }

    public MedicalAssistanceTypeSetEvent()
    {
    }

    public MedicalAssistanceTypeSetEvent(MedicalAssistanceType medicalAssistanceType)
    {
        MedicalAssistanceType = medicalAssistanceType;
    }

    #region Explicit Interface Implementations
    /// <summary>
    /// Explicit implementation sends the interface's time, sequence number and metadata to the base
    /// properties, so they can be reached only through an IGameProceedEvent reference.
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
