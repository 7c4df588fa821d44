/*
 * Replaces the starting lineups of both teams with arrays of player ids. The constructor stores
 * the given arrays without checking their length or contents, so a lineup of any size passes
 * through unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;

[DataContract]
public class EditStartingFiveCommand : AltavelCommand
{
    public EditStartingFiveCommand() { }

    public EditStartingFiveCommand(Guid commandId, Guid correlationId, string fixtureId, long[] team1StartingFive, long[] team2StartingFive)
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
