using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays
{
    /// <summary>
    /// A flag was thrown on the play; no payload.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class FlagThrownSetEvent : AmericanFootballEvent
    {
    }
}
