/*
 * Delays the game with a reason and a delay length, both optional; unlike InterruptGameCommand it
 * carries no game time.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    /// <summary>
    /// Represents the request to delay the game.
    /// </summary>
    [DataContract]
    public class DelayGameCommand : FootballCommandBase
    {
        [DataMember(Name = "reason")]
        public GameDelayReason Reason { get; set; }

        [DataMember(Name = "delay")]
        public TimeSpan Delay { get; set; }
    }
}
