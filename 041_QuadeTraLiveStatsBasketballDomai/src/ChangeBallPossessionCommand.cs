/*
 * Carries which team gets the ball and the clock reading at that moment; both members are required
 * wire members, so a payload missing "team" or "clockTime" fails to deserialize.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public class ChangeBallPossessionCommand : AltavelCommand
{
    [DataMember(Name = "team", IsRequired = true)]
    public TeamId Team { get; set; }

    [DataMember(Name = "clockTime", IsRequired = true)]
    public ClockTime ClockTime { get; set; }

    /// <summary>
    /// Leaves Team and ClockTime unset, for serializers and object initializers.
    /// </summary>
    public ChangeBallPossessionCommand()
    {
    }

    public ChangeBallPossessionCommand(Guid commandId,
        Guid correlationId,
        string fixtureId,
        TeamId team,
        ClockTime clockTime) : base(commandId, correlationId, fixtureId)
    {
        ClockTime = clockTime;
        Team = team;
    }
}
