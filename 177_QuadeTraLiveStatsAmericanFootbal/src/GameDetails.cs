using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared
{
    /// <summary>
    /// The game's details: its type (which picks the overtime rules), the venue's offset from UTC
    /// (local start and end times) and the attendance.
    /// </summary>
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class GameDetails
    {
        [DataMember(Name = "gameType")]
        public GameType? GameType { get; set; }

        [DataMember(Name = "timeZoneOffsetFromUtc")]
        public TimeSpan TimeZoneOffsetFromUtc { get; set; }

        [DataMember(Name = "attendance")]
        public int Attendance { get; set; }

        [DataMember(Name = "weather")]
        public WeatherDescription? Weather { get; set; }
    }
}
