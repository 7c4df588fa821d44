/*
 * Interrupts the game with an optional reason and delay plus a required game time, which
 * DelayGameCommand lacks.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    /// <summary>
    /// Represents the request to interrupt the game.
    /// </summary>
    [DataContract]
    public class InterruptGameCommand : FootballCommandBase
    {
        [DataMember(Name = "reason")]
        public GameInterruptReason Reason { get; set; }

        [DataMember(Name = "delay")]
        public TimeSpan Delay { get; set; }

        /// <summary>
        /// Required, so the serializer rejects a command without gameTime.
        /// </summary>
        [DataMember(Name = "gameTime", IsRequired = true)]
        public TimeSpan GameTime { get; set; }
    }
}
