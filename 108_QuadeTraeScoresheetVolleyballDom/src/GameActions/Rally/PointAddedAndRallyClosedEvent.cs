/*
 * Records in one event that a team won a point and the rally closed, carrying only the winning
 * team and no rally id or set number.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Rally;

[DataContract]
public class PointAddedAndRallyClosedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "winnerTeamId")]
    public TeamId WinnerTeamId { get; set; }

    public PointAddedAndRallyClosedEvent()
    {
    }

    public PointAddedAndRallyClosedEvent(TeamId winnerTeamId)
    {
        WinnerTeamId = winnerTeamId;
    }

    #region Explicit Interface Implementations
    /// <summary>
    /// Explicit interface members forward to the base, so this combined event's time and sequence
    /// number are the base's own values.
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
