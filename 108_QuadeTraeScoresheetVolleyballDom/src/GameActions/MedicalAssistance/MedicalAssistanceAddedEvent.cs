/*
 * Records that medical assistance was added in a given set, optionally naming the team and the
 * kind of assistance, as a data-contract event that also takes part in the game-proceed flow. Its
 * IGameProceedEvent members read and write the time, sequence number and metadata kept by the
 * VolleyballEvent base, so there is only one copy of each.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;

[DataContract]
public sealed class MedicalAssistanceAddedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }
    
    [DataMember(Name = "teamId")]
    public TeamId? TeamId { get; set; }
    
    [DataMember(Name = "medicalAssistanceType")]
    public MedicalAssistanceType? MedicalAssistanceType { get; set; }

    public MedicalAssistanceAddedEvent()
    {
    }

    /// <summary>
    /// Team and assistance kind may both be null; a call such as (2, null) stores set 2 and leaves
    /// the other two unset.
    /// </summary>
    public MedicalAssistanceAddedEvent(int gamesetNumber, TeamId? teamId, MedicalAssistanceType? medicalAssistanceType = null)
    {
        TeamId = teamId;
        GamesetNumber = gamesetNumber;
        MedicalAssistanceType = medicalAssistanceType;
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
