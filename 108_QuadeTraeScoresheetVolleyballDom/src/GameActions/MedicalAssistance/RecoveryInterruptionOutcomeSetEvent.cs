/*
 * Event setting the outcome of a recovery interruption to a RecoveryInterruptionOutcome value. As
 * an IGameProceedEvent it exposes the inherited VolleyballEvent time, sequence number and metadata
 * through explicit interface members.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;

[DataContract]
public class RecoveryInterruptionOutcomeSetEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "outcome")]
    public RecoveryInterruptionOutcome Outcome { get; set; }

    public RecoveryInterruptionOutcomeSetEvent()
    {
    }

    public RecoveryInterruptionOutcomeSetEvent(RecoveryInterruptionOutcome outcome)
    {
        Outcome = outcome;
    }

    /// <summary>
    /// Explicit members read and write base state, so both views of the event stay in step.
    /// </summary>
    System.DateTime IGameProceedEvent.UtcEventTime { get { return base.UtcEventTime; } set { base.UtcEventTime = value; } }
    int IGameProceedEvent.SequenceNo { get { return base.SequenceNo; } set { base.SequenceNo = value; } }
    EventMetadata IGameProceedEvent.Metadata { get { return base.Metadata; } set { base.Metadata = value; } }
}
