/*
 * Descriptive match details such as competition, schedule, venue, attendance and conditions.
 * GetDefault builds an almost empty instance and switches on the optional flags only when the
 * matching feature is enabled.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class GameDetails
    {
        [DataMember(Name = "matchId")]
        public int? MatchId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "number")]
        public int? Number { get; set; }

        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; set; }

        /// <summary>
        /// This member is not nullable, so an instance from GetDefault carries DateTime.MinValue
        /// until a schedule is set.
        /// </summary>
        [DataMember(Name = "scheduledOn")]
        public DateTime ScheduledOn { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "city")]
        public string City { get; set; }
        
        [DataMember(Name = "venue")]
        public string Venue { get; set; }

        [DataMember(Name = "pitch")]
        public string Pitch { get; set; }

        [DataMember(Name = "attendance")]
        public int? Attendance { get; set; }

        /// <summary>
        /// Null and false are distinct states here. GetDefault leaves these flags null when the
        /// feature is off and sets them to false when it is on.
        /// </summary>
        [DataMember(IsRequired = false, Name = "isNeutralVenue")]
        public bool? IsNeutralVenue { get; set; }

        [DataMember(IsRequired = false, Name = "isConferenceGame")]
        public bool? IsConferenceGame { get; set; }

        [DataMember(Name = "pitchCondition")]
        public PitchCondition PitchCondition { get; set; }

        [DataMember(Name = "weatherCondition")]
        public WeatherCondition WeatherCondition { get; set; }

        [DataMember(Name = "temperature")]
        public int? Temperature { get; set; }

        [DataMember(Name = "temperatureUnit")]
        public TemperatureUnit TemperatureUnit { get; set; }

        /// <summary>
        /// Only TemperatureUnit comes from the arguments; every other member keeps its type
        /// default. Example: GetDefault(true, false, unit) gives IsConferenceGame false and
        /// IsNeutralVenue null.
        /// </summary>
        public static GameDetails GetDefault(bool isConferenceGameEnabled, bool isNeutralVenueEnabled, TemperatureUnit temperatureUnit)
        {
            var gameDetails = new GameDetails
            {
                TemperatureUnit = temperatureUnit
            };

            if (isConferenceGameEnabled)
            {
                gameDetails.IsConferenceGame = false;
            }

            if (isNeutralVenueEnabled)
            {
                gameDetails.IsNeutralVenue = false;
            }

            return gameDetails;
        }
    }
}
