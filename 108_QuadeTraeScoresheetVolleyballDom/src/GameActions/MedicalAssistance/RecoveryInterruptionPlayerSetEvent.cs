/*
 * Event naming the TeamPlayer for a recovery interruption. IGameProceedEvent's time, sequence
 * number and metadata are forwarded to the inherited VolleyballEvent members.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;

[DataContract]
public class RecoveryInterruptionPlayerSetEvent : VolleyballEvent, IGameProceedEvent
{
    /// <summary>
    /// The null! initializer only quiets nullable warnings; after the parameterless constructor,
    /// Player is null until assigned.
    /// </summary>
    [DataMember(Name = "player")]
    public TeamPlayer Player { get; set; } = null!;

    public RecoveryInterruptionPlayerSetEvent()
    {
    }

    public RecoveryInterruptionPlayerSetEvent(TeamPlayer player)
    {
        Player = player;
    }

    System.DateTime IGameProceedEvent.UtcEventTime { get { return base.UtcEventTime; } set { base.UtcEventTime = value; } }
    int IGameProceedEvent.SequenceNo { get { return base.SequenceNo; } set { base.SequenceNo = value; } }
    EventMetadata IGameProceedEvent.Metadata { get { return base.Metadata; } set { base.Metadata = value; } }
}
