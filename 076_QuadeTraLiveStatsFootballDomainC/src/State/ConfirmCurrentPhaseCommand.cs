using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    /// <summary>
    /// Represents the request to confirm current phase.
    /// </summary>
    [DataContract]
    public class ConfirmCurrentPhaseCommand : FootballCommandBase
    {
        /// <summary>
        /// Not required; when it is absent it stays zero.
        /// </summary>
        [DataMember(Name = "phaseGameTime")]
        public TimeSpan PhaseGameTime { get; set; }
    }
}
