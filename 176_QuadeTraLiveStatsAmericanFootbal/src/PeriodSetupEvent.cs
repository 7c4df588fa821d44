using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events
{
    /// <summary>
    /// Sets up the period now played (its number and type).
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PeriodSetupEvent : AmericanFootballEvent
    {
        [DataMember(Name = "period")] public Period Period { get; set; }
    }
}
