/*
 * Inserts a turnover among existing game actions. The position and insert time go to the
 * insert-command base, and the turnover details are kept here. It carries the same turnover fields
 * as EditTurnoverCommand except clock time.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;

[DataContract]
public sealed class InsertTurnoverCommand : InsertGameActionCommand
{
    public InsertTurnoverCommand() { }
        
    public InsertTurnoverCommand(
        Guid commandId,
        Guid correlationId,
        string fixtureId,
        GameActionRelativePosition position,
        InsertTime insertTime,
        CourtLocationInfo location,
        TeamId teamId,
        long? playerId,
        ActionSubtype turnoverType,
        long? stealPlayerId)
        : base(commandId, correlationId, fixtureId, position, insertTime)
    {
        Location = location;
        TeamId = teamId;
        PlayerId = playerId;
        TurnoverType = turnoverType;
        StealPlayerId = stealPlayerId;
    }
        
    /// <summary>
    /// Only the location may be left out on the wire. The nullable player and steal ids are
    /// required and are sent even when null.
    /// </summary>
    [DataMember(IsRequired = false, Name = "location")]
    public CourtLocationInfo Location { get; set; }

    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(IsRequired = true, Name = "playerId")]
    public long? PlayerId { get; set; }
        
    [DataMember(IsRequired = true, Name = "turnoverType")]
    public ActionSubtype TurnoverType { get; set; }
        
    [DataMember(IsRequired = true, Name = "stealPlayerId")]
    public long? StealPlayerId { get; set; }
}
