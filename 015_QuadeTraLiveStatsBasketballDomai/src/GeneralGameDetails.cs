/*
 * Holds the game's descriptive fields as one immutable value. The constructor stores its eighteen
 * arguments unchanged, and GetEqualityComponents hands them on for comparison. SetSpectatorsCount
 * and ShiftStartTime copy every field into a new instance with one value replaced, so the old
 * instance is left as it was and a change only shows once the caller uses the returned object.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    /// <summary>
    /// Immutable descriptive data of the game, as the translators fill it from GeneralGameInfoDtoV2.
    /// Every field takes part in equality, and changes return a new instance.
    /// </summary>
    internal sealed class GeneralGameDetails : ValueObjectBase
    {
        public Id Id { get; }

        public string Number { get; }

        public string CompetitionName { get; }

        public string CompetitionNameInternational { get; }

        public string Country { get; }

        public string City { get; }

        public string Venue { get; }

        public string VenueNameInternational { get; }

        public string Court { get; }

        public int SpectatorsCount { get; }

        public string LeagueAbbreviation { get; }

        public DateTime? ScheduledOnUtc { get; }

        public bool? IsConferenceGame { get; }

        public GenderDto Gender { get; }

        public bool? IsNeutralVenue { get; }

        public GameTypeDto GameType { get; }

        public CourtTypeDto? CourtType { get; }

        public TimeSpan? TimeZone { get; }

        /// <summary>
        /// Parameter order differs from property order: scheduledOnUtc comes fourth, and
        /// venueNameInternational follows spectatorsCount. Many neighbouring parameters are
        /// strings, so swapped positional arguments compile unnoticed, and the copy methods below
        /// must follow this order.
        /// </summary>
        public GeneralGameDetails(
            Id id,
            string number,
            string competitionName,
            DateTime? scheduledOnUtc,
            string country,
            string city,
            string venue,
            string court,
            int spectatorsCount,
            string venueNameInternational,
            string competitionNameInternational,
            string leagueAbbreviation,
            bool? isConferenceGame,
            GenderDto gender,
            bool? isNeutralVenue,
            GameTypeDto gameType,
            CourtTypeDto? courtType,
            TimeSpan? timeZone)
        {
            // Arguments are stored as given, with no null, empty or range checks, so a negative
            // spectatorsCount or a null Id is kept.
            Id = id;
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
            LeagueAbbreviation = leagueAbbreviation;
            IsConferenceGame = isConferenceGame;
            Gender = gender;
            IsNeutralVenue = isNeutralVenue;
            GameType = gameType;
            CourtType = courtType;
            TimeZone = timeZone;
        }

        /// <summary>
        /// The yield order matches the constructor. A property added to the class must also be
        /// yielded here, or it would not take part in equality.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Id;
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
            yield return LeagueAbbreviation;
            yield return IsConferenceGame;
            yield return Gender;
            yield return IsNeutralVenue;
            yield return GameType;
            yield return CourtType;
            yield return TimeZone;
        }

        /// <summary>
        /// Copies every other field positionally. Setting 1200 keeps the same Id, names and
        /// schedule, and only SpectatorsCount becomes 1200; zero or negative values pass unchecked.
        /// </summary>
        public GeneralGameDetails SetSpectatorsCount(int spectatorsCount)
        {
            return new GeneralGameDetails(Id, Number, CompetitionName, ScheduledOnUtc, Country, City, Venue, Court,
                spectatorsCount, VenueNameInternational, CompetitionNameInternational, LeagueAbbreviation,
                IsConferenceGame, Gender, IsNeutralVenue, GameType, CourtType, TimeZone);
        }

        /// <summary>
        /// If no schedule is set, ScheduledOnUtc + delay stays null, so the shift has no effect.
        /// </summary>
        public GeneralGameDetails ShiftStartTime(TimeSpan delay)
        {
            // Lifted nullable addition: 18:00 UTC plus a 15-minute delay gives 18:15, and a
            // negative delay moves the start earlier. TimeZone is untouched, so only the UTC
            // instant shifts.
            return new GeneralGameDetails(Id, Number, CompetitionName, ScheduledOnUtc + delay, Country, City, Venue, Court,
                SpectatorsCount, VenueNameInternational, CompetitionNameInternational, LeagueAbbreviation,
                IsConferenceGame, Gender, IsNeutralVenue, GameType, CourtType, TimeZone);
        }
    }
}
