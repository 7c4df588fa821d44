using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays
{
    /// <summary>
    /// Finishes the open play replacement; no payload.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PlayReplacementFinishedEvent : AmericanFootballEvent
    {
    }
}
