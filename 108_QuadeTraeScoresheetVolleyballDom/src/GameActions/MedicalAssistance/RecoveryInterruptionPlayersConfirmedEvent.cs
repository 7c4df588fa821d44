/*
 * Sealed event confirming the players of a recovery interruption for an optional team. It forwards
 * IGameProceedEvent's time, sequence number and metadata to VolleyballEvent.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;

[DataContract]
public sealed class RecoveryInterruptionPlayersConfirmedEvent : VolleyballEvent, IGameProceedEvent
{
    /// <summary>
    /// Nullable, and the constructor stores null unchanged, so consumers must allow a confirmation
    /// that names no team.
    /// </summary>
    [DataMember(Name = "teamId")]
    public TeamId? TeamId { get; set; }

    public RecoveryInterruptionPlayersConfirmedEvent()
    {
    }

    public RecoveryInterruptionPlayersConfirmedEvent(
        TeamId? teamId)
    {
        TeamId = teamId;
    }

    System.DateTime IGameProceedEvent.UtcEventTime { get { return base.UtcEventTime; } set { base.UtcEventTime = value; } }
    int IGameProceedEvent.SequenceNo { get { return base.SequenceNo; } set { base.SequenceNo = value; } }
    EventMetadata IGameProceedEvent.Metadata { get { return base.Metadata; } set { base.Metadata = value; } }
}
