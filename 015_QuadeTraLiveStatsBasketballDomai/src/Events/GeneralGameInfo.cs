/*
 * Holds a snapshot of a game's general details: competition, schedule, location, attendance,
 * identifiers, gender category, and the conference and neutral-venue flags. The constructor copies
 * each argument into a get-only property, so an instance does not change after it is built.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class GeneralGameInfo
    {
        /// <summary>
        /// The parameters are not in the same order as the properties. For example, spectatorsCount
        /// sits between court and venueNameInternational, and externalId comes after
        /// competitionNameInternational. Positional callers must follow this order, because
        /// swapping two string arguments still compiles. No argument is checked or defaulted, so a
        /// null string is stored as null.
        /// </summary>
        public GeneralGameInfo(int? number,
                               string competitionName,
                               DateTime? scheduledOn,
                               string country,
                               string city,
                               string venue,
                               string court,
                               int spectatorsCount,
                               string venueNameInternational,
                               string competitionNameInternational,
                               string externalId,
                               string leagueAbbreviation,
                               string matchId,
                               bool isConferenceGame,
                               Gender gender,
                               bool? isNeutralVenue)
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
            IsConferenceGame = isConferenceGame;
            Gender = gender;
            IsNeutralVenue = isNeutralVenue;
        }

        /// <summary>
        /// Number, ScheduledOn and IsNeutralVenue accept null. SpectatorsCount and IsConferenceGame
        /// always carry a value.
        /// </summary>
        public int? Number { get; }
        public string CompetitionName { get; }
        public string CompetitionNameInternational { get; }
        public DateTime? ScheduledOn { get; }
        public string Country { get; }
        public string City { get; }
        public string Venue { get; }
        public string VenueNameInternational { get; }
        public string Court { get; }
        public int SpectatorsCount { get; }
        public Gender Gender { get; }
        public string ExternalId { get; }
        public string MatchId { get; }
        public string LeagueAbbreviation { get; }

        public bool IsConferenceGame { get; }
        public bool? IsNeutralVenue { get; }
    }
}
