/*
 * General details of a game as sent in events: its number, competition and venue names in local
 * and international form, location, attendance and the identifiers it is known by elsewhere.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
    [DataContract]
    public class GeneralGameInfoDto
    {
        [DataMember(Name = "number")]
        public int Number { get; set; }

        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; set; }

        [DataMember(Name = "competitionNameInternational")]
        public string CompetitionNameInternational { get; set; }

        /// <summary>
        /// Nullable, so a payload without a scheduled time leaves it null instead of
        /// DateTime.MinValue.
        /// </summary>
        [DataMember(Name = "scheduledOn")]
        public DateTime? ScheduledOn { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "city")]
        public string City { get; set; }

        [DataMember(Name = "venue")]
        public string Venue { get; set; }

        [DataMember(Name = "venueNameInternational")]
        public string VenueNameInternational { get; set; }

        [DataMember(Name = "court")]
        public string Court { get; set; }

        /// <summary>
        /// A plain int, so an absent count reads as 0.
        /// </summary>
        [DataMember(Name = "spectatorsCount")]
        public int SpectatorsCount { get; set; }

        /// <summary>
        /// ExternalId and MatchId are strings, unlike the int ExternalId of players and officials,
        /// so any format passes through unchecked.
        /// </summary>
        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "matchId")]
        public string MatchId { get; set; }

        [DataMember(Name = "leagueAbbreviation")]
        public string LeagueAbbreviation { get; set; }
    }
}
