/*
 * Records a point won by a team as a game-proceed event, optionally linked to a rally and to the
 * action that produced it. Both links are nullable Guids, so a point can be stored with neither.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Point;

[DataContract]
public sealed class PointAddedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "winnerTeamId")] 
    public TeamId WinnerTeamId { get; set; }

    [DataMember(Name = "rallyId")]
    public Guid? RallyId { get; set; }

    [DataMember(Name = "createdByActionId")]
    public Guid? CreatedByActionId { get; set; }

    public PointAddedEvent()
    {
    }

    /// <summary>
    /// Unlike the two Guids, WinnerTeamId is not nullable, so a point always names a winner; the
    /// empty constructor leaves it at the type's default.
    /// </summary>
    public PointAddedEvent(Guid? rallyId, TeamId winnerTeamId, Guid? createdByActionId)
    {
        RallyId = rallyId;
        WinnerTeamId = winnerTeamId;
        CreatedByActionId = createdByActionId;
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
