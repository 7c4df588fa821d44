using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Clocks
{
    /// <summary>
    /// Represents the request to set, start or stop a game clock.
    /// </summary>
    [DataContract]
    public class ClockCommand : FootballCommandBase
    {
        /// <summary>
        /// Required clock value that applies to setting, starting and stopping.
        /// </summary>
        [DataMember(IsRequired = true, Name = "gameTime")]
        public TimeSpan GameTime { get; set; }
    }
}
