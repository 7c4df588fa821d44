using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Recover
{
    /// <summary>
    /// Sets the team that recovered the ball.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class RecoverTeamSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "teamId")] public TeamId TeamId { get; set; }
    }
}
