using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays
{
    /// <summary>
    /// The play's thrown flag was cleared; no payload.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class FlagThrownClearedEvent : AmericanFootballEvent
    {
    }
}
