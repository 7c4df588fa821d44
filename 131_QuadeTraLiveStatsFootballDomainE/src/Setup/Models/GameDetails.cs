using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
    /// <summary>Represents the details of a game.</summary>
    [DataContract]
    public class GameDetails
    {
        /// <summary>Gets or sets the match identifier.</summary>
        /// <value>The match identifier.</value>
        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        /// <summary>Gets or sets the external identifier.</summary>
        /// <value>The external identifier.</value>
        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>Gets or sets the game number.</summary>
        /// <value>The game number.</value>
        [DataMember(Name = "number")]
        public int Number { get; set; }

        /// <summary>Gets or sets the name of the competition.</summary>
        /// <value>The name of the competition.</value>
        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; set; }

        /// <summary>Gets or sets the scheduled date and time.</summary>
        /// <value>The scheduled date and time.</value>
        [DataMember(Name = "scheduledOn")]
        public DateTime ScheduledOn { get; set; }

        /// <summary>Gets or sets the time zone offset from UTC.</summary>
        /// <value>The time zone offset from UTC.</value>
        [DataMember(Name = "timeZoneOffsetFromUtc")]
        public TimeSpan TimeZoneOffsetFromUtc { get; set; }

        /// <summary>Gets or sets the country.</summary>
        /// <value>The country.</value>
        [DataMember(Name = "country")]
        public string Country { get; set; }

        /// <summary>Gets or sets the city.</summary>
        /// <value>The city.</value>
        [DataMember(Name = "city")]
        public string City { get; set; }

        /// <summary>Gets or sets the venue.</summary>
        /// <value>The venue.</value>
        [DataMember(Name = "venue")]
        public string Venue { get; set; }

        /// <summary>Gets or sets the pitch.</summary>
        /// <value>The pitch.</value>
        [DataMember(Name = "pitch")]
        public string Pitch { get; set; }

        /// <summary>Gets or sets the attendance.</summary>
        /// <value>The attendance.</value>
        [DataMember(Name = "attendance")]
        public int? Attendance { get; set; }

        /// <summary>Gets or sets the temperature.</summary>
        /// <value>The temperature.</value>
        [DataMember(Name = "temperature")]
        public int? Temperature { get; set; }

        /// <summary>Gets or sets the temperature unit.</summary>
        /// <value>The temperature unit.</value>
        [DataMember(Name = "temperatureUnit")]
        public TemperatureUnit TemperatureUnit { get; set; }

        /// <summary>Gets or sets the pitch condition.</summary>
        /// <value>The pitch condition.</value>
        [DataMember(Name = "pitchCondition")]
        public PitchCondition PitchCondition { get; set; }

        /// <summary>Gets or sets the weather condition.</summary>
        /// <value>The weather condition.</value>
        [DataMember(Name = "weatherCondition")]
        public WeatherCondition WeatherCondition { get; set; }

        /// <summary>Gets or sets a value indicating whether the venue is neutral.</summary>
        /// <value>True if the venue is neutral.</value>
        [DataMember(Name = "isNeutralVenue")]
        public bool? IsNeutralVenue { get; set; }

        /// <summary>Gets or sets a value indicating whether this is a conference game.</summary>
        /// <value>True if this is a conference game.</value>
        [DataMember(Name = "isConferenceGame")]
        public bool? IsConferenceGame { get; set; }
    }
}
