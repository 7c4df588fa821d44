/*
 * Records that a player came in during a medical timeout, holding the substitution player as one
 * serialized object. The interface's time, sequence number and metadata are explicit members that
 * forward to the base class, so setting them through IGameProceedEvent changes the same values the
 * base exposes.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;
[DataContract]
public class MedicalTimeoutPlayerSubstitutedInEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "substitutionPlayer")]
    public SubstitutionPlayer SubstitutionPlayer { get; set; }

    public MedicalTimeoutPlayerSubstitutedInEvent()
    {
    }

    public MedicalTimeoutPlayerSubstitutedInEvent(SubstitutionPlayer substitutionPlayer)
    {
        SubstitutionPlayer = substitutionPlayer;
    }
    #region Explicit Interface Implementations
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
