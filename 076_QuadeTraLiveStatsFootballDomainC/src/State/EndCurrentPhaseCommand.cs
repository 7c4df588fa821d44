using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    /// <summary>
    /// Represents the request to end the current phase of the game.
    /// </summary>
    [DataContract]
    public class EndCurrentPhaseCommand : FootballCommandBase
    {
        /// <summary>
        /// Optional game time at which the phase ends; when it is absent it stays zero.
        /// </summary>
        [DataMember(Name = "phaseGameTime")]
        public TimeSpan PhaseGameTime { get; set; }
    }
}
