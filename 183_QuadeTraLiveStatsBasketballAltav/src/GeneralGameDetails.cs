/*
 * Immutable description of a fixture: its number, competition, venue, schedule, attendance and
 * external identifiers, compared by value over all of them. The two changes it supports, the
 * spectator count and the start time, each return a new instance built from every other value, so
 * an added property must be threaded through both copy methods and the equality list.
 */
using System;
using System.Collections.Generic;

using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    class GeneralGameDetails : ValueObjectBase
    {
        public int Number { get; }

        public string CompetitionName { get; }

        public string CompetitionNameInternational { get; }

        public string Country { get; }

        public string City { get; }

        public string Venue { get; }

        public string VenueNameInternational { get; }

        public string Court { get; }

        public int SpectatorsCount { get; }

        public string ExternalId { get; }

        public string MatchId { get; }
        
        public string LeagueAbbreviation { get; }

        public DateTime? ScheduledOnUtc { get; }

        /// <summary>
        /// The parameter order differs from the property order: scheduledOnUtc comes third, and
        /// venueNameInternational and competitionNameInternational follow spectatorsCount. Several
        /// adjacent parameters are strings, so a swapped argument still compiles. Nothing is
        /// validated.
        /// </summary>
        public GeneralGameDetails(
            int number,
            string competitionName,
            DateTime? scheduledOnUtc,
            string country,
            string city,
            string venue,
            string court,
            int spectatorsCount,
            string venueNameInternational,
            string competitionNameInternational,
            string externalId,
            string leagueAbbreviation,
            string matchId)
        {
            Number = number;
            CompetitionName = competitionName;
            ScheduledOnUtc = scheduledOnUtc;
            Country = country;
            City = city;
            Venue = venue;
            Court = court;
            SpectatorsCount = spectatorsCount;
            VenueNameInternational = venueNameInternational;
            CompetitionNameInternational = competitionNameInternational;
            ExternalId = externalId;
            LeagueAbbreviation = leagueAbbreviation;
            MatchId = matchId;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Number;
            yield return CompetitionName;
            yield return ScheduledOnUtc;
            yield return Country;
            yield return City;
            yield return Venue;
            yield return Court;
            yield return SpectatorsCount;
            yield return VenueNameInternational;
            yield return CompetitionNameInternational;
            yield return ExternalId;
            yield return LeagueAbbreviation;
            yield return MatchId;
        }

        /// <summary>
        /// Copies every other value unchanged; the new count is not checked.
        /// </summary>
        public GeneralGameDetails SetSpectatorsCount(int spectatorsCount)
        {
            return new GeneralGameDetails(
                Number,
                CompetitionName,
                ScheduledOnUtc,
                Country,
                City,
                Venue,
                Court,
                spectatorsCount,
                VenueNameInternational,
                CompetitionNameInternational,
                ExternalId,
                LeagueAbbreviation,
                MatchId);
        }

        /// <summary>
        /// Lifted DateTime? addition: a null schedule stays null, and a set one moves by the delay,
        /// so 18:00 with a 15-minute delay becomes 18:15. A negative delay moves the start earlier.
        /// </summary>
        public GeneralGameDetails ShiftStartTime(TimeSpan delay)
        {
            return new GeneralGameDetails(
                Number,
                CompetitionName,
                ScheduledOnUtc + delay,
                Country,
                City,
                Venue,
                Court,
                SpectatorsCount,
                VenueNameInternational,
                CompetitionNameInternational,
                ExternalId,
                LeagueAbbreviation,
                MatchId);
        }
    }
}
