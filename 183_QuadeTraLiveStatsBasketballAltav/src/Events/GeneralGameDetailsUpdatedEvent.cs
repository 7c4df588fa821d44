/*
 * Carries a fixture's general details in an event: game number, competition names, optional
 * scheduled time, location down to the court, spectator count and external identifiers.
 * DtoExtensions maps it to and from the domain GeneralGameDetails, with null mapping to null both
 * ways.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class GeneralGameInfo
    {
        public int Number { get; }
        public string CompetitionName { get; }
        public string CompetitionNameInternational { get; }
        /// <summary>
        /// Nullable; the domain counterpart is ScheduledOnUtc.
        /// </summary>
        public DateTime? ScheduledOn { get; }
        public string Country { get; }
        public string City { get; }
        public string Venue { get; }
        public string VenueNameInternational { get; }
        public string Court { get; }
        public int SpectatorsCount { get; }
        public string ExternalId { get; }
        public string MatchId { get; }
        public string LeagueAbbreviation { get; }

        /// <summary>
        /// Arguments are positional and not in property order: the two international names follow
        /// the spectator count, and externalId, leagueAbbreviation and matchId come last in that
        /// order. Nothing is validated.
        /// </summary>
        public GeneralGameInfo(int number, string competitionName, DateTime? scheduledOn,
                               string country, string city, string venue, string court, int spectatorsCount,
                               string venueNameInternational, string competitionNameInternational, string externalId,
                               string leagueAbbreviation, string matchId)
        {
            Number = number;
            CompetitionName = competitionName;
            ScheduledOn = scheduledOn;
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
    }


    public class GeneralGameDetailsUpdatedEvent : Event
    {
        public GeneralGameInfo GameDetails { get; }

        public GeneralGameDetailsUpdatedEvent(string fixtureId, DateTime utcEventTime, GeneralGameInfo gameDetails) : base(fixtureId, utcEventTime)
        {
            GameDetails = gameDetails;
        }
    }
}
