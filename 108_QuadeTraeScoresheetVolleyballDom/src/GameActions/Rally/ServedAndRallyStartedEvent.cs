/*
 * Records in one event that a rally began with a serve: the set, serving team, serving player's id
 * and the server's position. It implements IGameProceedEvent, whose time, sequence number and
 * metadata members are explicit and forward to the base, so reading them through either view gives
 * the same values.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Rally;

[DataContract]
public class ServedAndRallyStartedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    [DataMember(Name = "servingTeam")]
    public TeamId ServingTeam { get; set; }

    [DataMember(Name = "serverId")]
    public long ServerId { get; set; }

    [DataMember(Name = "serverPosition")]
    public int ServerPosition { get; set; }

    public ServedAndRallyStartedEvent()
    {
    }

    /// <summary>
    /// No value is checked; the server position is stored as given, so 0 and 7 are accepted alike.
    /// </summary>
    public ServedAndRallyStartedEvent(int gameset, TeamId servingTeam, long serverId, int serverPosition)
    {
        GamesetNumber = gameset;
        ServingTeam = servingTeam;
        ServerId = serverId;
        ServerPosition = serverPosition;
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
