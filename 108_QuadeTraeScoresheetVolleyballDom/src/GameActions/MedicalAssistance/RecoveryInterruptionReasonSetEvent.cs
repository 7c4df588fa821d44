/*
 * Event setting the reason for a recovery interruption to a RecoveryInterruptionReason value. It
 * implements IGameProceedEvent by forwarding time, sequence number and metadata to the inherited
 * VolleyballEvent.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;

[DataContract]
public class RecoveryInterruptionReasonSetEvent : VolleyballEvent, IGameProceedEvent
{
    /// <summary>
    /// Serialized as reason, the same member name that GamesetEndedEvent and MatchEndedEvent use
    /// for a different type.
    /// </summary>
    [DataMember(Name = "reason")]
    public RecoveryInterruptionReason Reason { get; set; }

    public RecoveryInterruptionReasonSetEvent()
    {
    }

    public RecoveryInterruptionReasonSetEvent(RecoveryInterruptionReason reason)
    {
        Reason = reason;
    }

    System.DateTime IGameProceedEvent.UtcEventTime { get { return base.UtcEventTime; } set { base.UtcEventTime = value; } }
    int IGameProceedEvent.SequenceNo { get { return base.SequenceNo; } set { base.SequenceNo = value; } }
    EventMetadata IGameProceedEvent.Metadata { get { return base.Metadata; } set { base.Metadata = value; } }
}
