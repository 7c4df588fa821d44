/*
 * Records a team and a clock reading for a possession-arrow change. It has the same shape and
 * required wire names as ChangeBallPossessionCommand, and the full constructor stores both values
 * without validation.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public class ChangePossessionArrowCommand : AltavelCommand
{
    [DataMember(Name = "team", IsRequired = true)]
    public TeamId Team { get; set; }

    [DataMember(Name = "clockTime", IsRequired = true)]
    public ClockTime ClockTime { get; set; }

    public ChangePossessionArrowCommand()
    {
    }

    public ChangePossessionArrowCommand(Guid commandId,
        Guid correlationId,
        string fixtureId,
        TeamId team,
        ClockTime clockTime) : base(commandId, correlationId, fixtureId)
    {
        ClockTime = clockTime;
        Team = team;
    }
}
