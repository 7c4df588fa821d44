using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events
{
    /// <summary>
    /// The current period ended; no payload.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PeriodEndedEvent : AmericanFootballEvent
    {
    }
}
