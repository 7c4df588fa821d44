using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    /// <summary>
    /// Represents the request to change the atack direction for the current team.
    /// </summary>
    public class SwitchAttackDirectionCommand : FootballCommandBase
    {
        /// <summary>
        /// Optional field representing the recorded time at which attack direction was switched
        /// </summary>
        [DataMember(IsRequired = true, Name = "phaseTime")]
        public TimeSpan? PhaseTime { get; set; }
    }
}
