/*
 * Event recording that a player was substituted out during a medical timeout. It carries one
 * SubstitutionPlayer and forwards IGameProceedEvent's time, sequence number and metadata to
 * VolleyballEvent.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;

[DataContract]
public class MedicalTimeoutPlayerSubstitutedOutEvent : VolleyballEvent, IGameProceedEvent
{
    /// <summary>
    /// The null! initializer only silences nullable warnings; after the empty constructor the value
    /// is null until set.
    /// </summary>
    [DataMember(Name = "substitutionPlayer")]
    public SubstitutionPlayer SubstitutionPlayer { get; set; } = null!;

    public MedicalTimeoutPlayerSubstitutedOutEvent()
    {
    }

    public MedicalTimeoutPlayerSubstitutedOutEvent(SubstitutionPlayer substitutionPlayer)
    {
        SubstitutionPlayer = substitutionPlayer;
    }

    System.DateTime IGameProceedEvent.UtcEventTime { get { return base.UtcEventTime; } set { base.UtcEventTime = value; } }
    int IGameProceedEvent.SequenceNo { get { return base.SequenceNo; } set { base.SequenceNo = value; } }
    EventMetadata IGameProceedEvent.Metadata { get { return base.Metadata; } set { base.Metadata = value; } }
}
