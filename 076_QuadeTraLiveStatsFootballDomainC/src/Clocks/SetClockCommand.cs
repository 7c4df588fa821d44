using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Clocks
{
    /// <summary>
    /// Represents the request to set a game clock.
    /// </summary>
    [DataContract]
    public class SetClockCommand : ClockCommand
    {
        /// <summary>
        /// Required clock value from before the set, sent alongside the new value.
        /// </summary>
        [DataMember(IsRequired = true, Name = "previousGameTime")]
        public TimeSpan PreviousGameTime { get; set; }
    }
}
