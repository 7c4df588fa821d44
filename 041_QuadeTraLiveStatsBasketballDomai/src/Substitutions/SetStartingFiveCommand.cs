/*
 * Sets the starting lineups for both teams as arrays of player ids. Its fields and wire names
 * match EditStartingFiveCommand, so the two commands can be told apart only by their type.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;

[DataContract]
public class SetStartingFiveCommand : AltavelCommand
{
    public SetStartingFiveCommand() {}
        
    public SetStartingFiveCommand(
        Guid commandId, 
        Guid correlationId,
        string fixtureId,
        long[] team1StartingFive,
        long[] team2StartingFive) 
        : base(commandId, correlationId, fixtureId)
    {
        Team1StartingFive = team1StartingFive; 
        Team2StartingFive = team2StartingFive;
    }

    [DataMember(IsRequired = true, Name = "team1StartingFive")]
    public long[] Team1StartingFive { get; set; }

    [DataMember(IsRequired = true, Name = "team2StartingFive")]
    public long[] Team2StartingFive { get; set; }
}
