/*
 * Holds the fixed facts about one match, such as competition, schedule, venue, pitch and weather,
 * as an immutable value. The constructor sets every value once, GetEqualityComponents compares
 * them as a whole, and a change means building a new instance, as WithAttendance does.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.Domain.Setup
{
    internal class GameDetails : ValueObjectBase
    {
        /// <summary>
        /// Stores every argument as given without checks, so null strings and null optional values
        /// pass through. Note that matchId and externalId come after isConferenceGame here, not
        /// first as in the property list.
        /// </summary>
        public GameDetails(
            int number,
            string competitionName,
            DateTime scheduledOn, 
            string country, 
            string city,
            string venue, 
            string pitch,
            int? attendance, 
            bool? isNeutralVenue,
            PitchCondition pitchCondition,
            bool? isConferenceGame,
            int matchId,
            string externalId,
            WeatherCondition weatherCondition,
            int? temperature,
            TemperatureUnit temperatureUnit
        )
        {
            MatchId = matchId;
            ExternalId = externalId;
            Number = number;
            CompetitionName = competitionName;
            ScheduledOn = scheduledOn;
            Country = country;
            City = city;
            Venue = venue;
            Pitch = pitch;
            Attendance = attendance;
            PitchCondition = pitchCondition;
            WeatherCondition = weatherCondition;
            IsNeutralVenue = isNeutralVenue;
            IsConferenceGame = isConferenceGame;
            Temperature = temperature;
            TemperatureUnit = temperatureUnit;
        }

        public int MatchId { get; }
        
        public string ExternalId { get; }

        public int Number { get; }

        public string CompetitionName { get; }
        
        public DateTime ScheduledOn { get; }

        public string Country { get; }

        public string City { get; }

        public string Venue { get; }

        public string Pitch { get; }

        public int? Attendance { get; }

        public PitchCondition PitchCondition { get; }
        
        public WeatherCondition WeatherCondition { get; }

        public bool? IsNeutralVenue { get; }

        public bool? IsConferenceGame { get; }

        public int? Temperature { get; }

        public TemperatureUnit TemperatureUnit { get; }
        
        /// <summary>
        /// Yields all sixteen properties, so two instances count as equal only when every field
        /// matches; a property left out of this list would not affect equality.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return MatchId;
            yield return ExternalId;
            yield return Number;
            yield return CompetitionName;
            yield return ScheduledOn;
            yield return Country;
            yield return City;
            yield return Venue;
            yield return Pitch;
            yield return Attendance;
            yield return PitchCondition;
            yield return WeatherCondition;
            yield return IsNeutralVenue;
            yield return IsConferenceGame;
            yield return Temperature;
            yield return TemperatureUnit;
        }
        
        /// <summary>
        /// Builds a new value with every other field copied. The arguments follow the constructor's
        /// order, and because several neighbours share a type (the strings, the nullable bools), a
        /// swap would still compile. Taking a plain int means this method cannot reset attendance
        /// to null.
        /// </summary>
        public GameDetails WithAttendance(int attendance) =>
            new GameDetails(
                Number,
                CompetitionName,
                ScheduledOn,
                Country,
                City,
                Venue,
                Pitch,
                attendance,
                IsNeutralVenue,
                PitchCondition,
                IsConferenceGame,
                MatchId,
                ExternalId,
                WeatherCondition,
                Temperature,
                TemperatureUnit);
    }
}
