/*
 * Mutable record of a fixture's schedule, location and conditions, filled by translating a
 * game-details event; the nullable flags and temperature allow for unknown values.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models
{
    public class GameDetails
    {
        public int MatchId { get; set; }

        public string ExternalId { get; set; }

        public int Number { get; set; }

        public string CompetitionName { get; set; }

        public DateTime ScheduledOn { get; set; }

        public TimeSpan TimeZoneOffsetFromUtc { get; set; }

        public string Country { get; set; }

        public string City { get; set; }

        public string Venue { get; set; }

        public string Pitch { get; set; }

        /// <summary>
        /// Also overwritten in place by attendance events after the details are set.
        /// </summary>
        public int Attendance { get; set; }

        public bool? IsConferenceGame { get; set; }

        public bool? IsNeutralVenue { get; set; }

        public WeatherCondition WeatherCondition { get; set; }

        public int? Temperature { get; set; }
    }
}
