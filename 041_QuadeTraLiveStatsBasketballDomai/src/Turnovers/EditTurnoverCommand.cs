/*
 * Edits a recorded turnover, named by its game action id, replacing the clock time, location,
 * team, charged player, turnover type and stealing player. The action id and review flag go to the
 * edit base.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;

[DataContract]
public class EditTurnoverCommand : EditGameActionCommand
{
    public EditTurnoverCommand() { }

    public EditTurnoverCommand(
        Guid commandId,
        Guid correlationId,
        string fixtureId,
        int gameActionId,
        ClockTime clockTime,
        CourtLocationInfo location,
        TeamId teamId,
        long? playerId,
        ActionSubtype turnoverType,
        long? stealPlayerId,
        bool? isFlaggedForReview)
        : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
    {
        // Unlike RegisterTurnoverCommand, this constructor passes no argument to a null guard.
        ClockTime = clockTime;
        Location = location;
        TeamId = teamId;
        PlayerId = playerId;
        TurnoverType = turnoverType;
        StealPlayerId = stealPlayerId;
    }

    [DataMember(IsRequired = true, Name = "clockTime")]
    public ClockTime ClockTime { get; set; }

    /// <summary>
    /// Location is the only optional member in this command. The player ids are nullable but
    /// required, so they must appear in a payload even when they are null.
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
