/*
 * Match metadata sent with UpdateGameInformationCommand; no member is required, so absent keys
 * leave default values.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    [DataContract]
    public class GameDetails
    {
        /// <summary>
        /// Int ids default to 0 when omitted, while ExternalId stays null.
        /// </summary>
        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        [DataMember(Name = "externalId")]
        public string? ExternalId { get; set; }

        [DataMember(Name = "number")]
        public int Number { get; set; }

        [DataMember(Name = "competitionName")]
        public string? CompetitionName { get; set; }

        /// <summary>
        /// When omitted, this stays DateTime's default value rather than null.
        /// </summary>
        [DataMember(Name = "scheduledOn")]
        public DateTime ScheduledOn { get; set; }

        [DataMember(Name = "country")]
        public string? Country { get; set; }

        [DataMember(Name = "city")]
        public string? City { get; set; }

        [DataMember(Name = "venue")]
        public string? Venue { get; set; }

        [DataMember(Name = "pitch")]
        public string? Pitch { get; set; }

        /// <summary>
        /// Nullable, so an omitted attendance stays null instead of 0.
        /// </summary>
        [DataMember(Name = "attendance")]
        public int? Attendance { get; set; }

        [DataMember(Name = "pitchCondition")]
        public PitchCondition PitchCondition { get; set; }

        [DataMember(Name = "weatherCondition")]
        public WeatherCondition WeatherCondition { get; set; }

        /// <summary>
        /// These nullable flags keep an omitted value apart from false.
        /// </summary>
        [DataMember(Name = "isNeutralVenue")]
        public bool? IsNeutralVenue { get; set; }

        [DataMember(Name = "isConferenceGame")]
        public bool? IsConferenceGame { get; set; }

        /// <summary>
        /// Read together with TemperatureUnit; it is nullable, so it may be omitted.
        /// </summary>
        [DataMember(Name = "temperature")]
        public int? Temperature { get; set; }

        [DataMember(Name = "temperatureUnit")]
        public TemperatureUnit TemperatureUnit { get; set; }
    }
}
