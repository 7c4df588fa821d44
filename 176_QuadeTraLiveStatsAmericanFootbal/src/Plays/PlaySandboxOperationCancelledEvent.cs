using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays
{
    /// <summary>
    /// Cancels the open play insertion or replacement; no payload.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PlaySandboxOperationCancelledEvent : AmericanFootballEvent
    {
    }
}
