using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Punts
{
    /// <summary>
    /// Assigns the punter, a player or the team.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PuntPunterAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "punter")] public PlayerOrTeam Punter { get; set; }
    }
}
