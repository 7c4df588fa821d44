/*
 * Inserts a substitution among existing game actions. The position and insert time go to the
 * insert-command base, and the on-court player ids for each team are kept here. Both arrays are
 * required on the wire, but the constructor stores them without any null or length check.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;

[DataContract]
public sealed class InsertSubstitutionCommand : InsertGameActionCommand {
    public InsertSubstitutionCommand() { }
        
    public InsertSubstitutionCommand(
        Guid commandId,
        Guid correlationId,
        string fixtureId,
        GameActionRelativePosition position,
        InsertTime insertTime,
        long[] team1PlayersOnCourt,
        long[] team2PlayersOnCourt) 
        : base(commandId, correlationId, fixtureId, position, insertTime)
    {
        Team1PlayersOnCourt = team1PlayersOnCourt;
        Team2PlayersOnCourt = team2PlayersOnCourt;
    }
        
    [DataMember(IsRequired = true, Name = "team1PlayersOnCourt")]
    public long[] Team1PlayersOnCourt { get; set; }
        
    [DataMember(IsRequired = true, Name = "team2PlayersOnCourt")]
    public long[] Team2PlayersOnCourt { get; set; }
}
