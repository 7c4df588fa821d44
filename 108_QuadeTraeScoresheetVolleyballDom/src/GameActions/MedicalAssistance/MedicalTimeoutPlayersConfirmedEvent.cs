/*
 * Records that the players for a medical timeout were confirmed, optionally for one team. TeamId
 * is nullable and stays null when no team is passed or the empty constructor is used.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;

[DataContract]
public sealed class MedicalTimeoutPlayersConfirmedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "teamId")]
    public TeamId? TeamId { get; set; }

    public MedicalTimeoutPlayersConfirmedEvent()
    {
    }

    public MedicalTimeoutPlayersConfirmedEvent(TeamId? teamId)
    {
        TeamId = teamId;
    }

    #region Explicit Interface implementations
    /// <summary>
    /// Forwards to the base value, and can be reached only through an IGameProceedEvent reference
    /// because the member is explicit.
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
