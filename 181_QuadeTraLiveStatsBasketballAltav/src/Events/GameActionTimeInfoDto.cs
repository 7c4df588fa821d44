using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
    /// <summary>
    /// The period, the game clock and the wall-clock moment of one game action.
    /// </summary>
    [DataContract]
    public class GameActionTimeInfoDto
    {
        [DataMember(Name = "period")]
        public PeriodInfoDto Period { get; set; }

        [DataMember(Name = "gameTime")]
        public TimeSpan GameTime { get; set; }

        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; set; }
    }
}
