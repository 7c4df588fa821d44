using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays
{
    /// <summary>
    /// The play was deleted; no payload.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PlayDeletedEvent : AmericanFootballEvent
    {
    }
}
