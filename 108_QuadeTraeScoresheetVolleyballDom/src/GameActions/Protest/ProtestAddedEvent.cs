/*
 * Records a protest raised in a set against a specific earlier action, as a game-proceed event.
 * ProtestedActionId is a required Guid, while the calling team is nullable and may be left
 * unknown.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Protest;

[DataContract]
public class ProtestAddedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    [DataMember(Name = "protestedActionId")]
    public Guid ProtestedActionId { get; set; }

    [DataMember(Name = "protestCallerTeamId")]
    public TeamId? ProtestCallerTeamId { get; set; }

    public ProtestAddedEvent()
    {
    }

    /// <summary>
    /// The set number is stored as given with no range check, so 0 or a negative value is kept
    /// unchanged.
    /// </summary>
    public ProtestAddedEvent(int gameset, Guid protestedActionId, TeamId? protestCallerTeamId)
    {
        GamesetNumber = gameset;
        ProtestedActionId = protestedActionId;
        ProtestCallerTeamId = protestCallerTeamId;
    }

    #region Explicit Interface Implementations
    /// <summary>
    /// Explicit members forward to the base, so the protest shares one timestamp, sequence number
    /// and metadata with it.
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
