/*
 * Carries the match's identity, competition, schedule and venue details for the setup screen.
 * SpectatorsCount and ExternalId have no Comparable attribute, so they never appear among
 * differences against the warehouse setup, while every other member is compared. Only Number and
 * CompetitionName are marked required in the serialized data; the rest may be absent.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.GeneralGameInfo
{
    /// <summary>
    /// General match details exchanged with the setup screen; members marked Comparable are
    /// compared with the warehouse setup under their display key.
    /// </summary>
    [DataContract]
    public class GeneralGameInfoViewModel : ComparableDetails
    {
        [DataMember(IsRequired = true, Name = "number")]
        [Comparable(Key = DisplayKey.MatchNumber)]
        public int? Number { get; set; }

        [DataMember(IsRequired = true, Name = "competitionName")]
        [Comparable(Key = DisplayKey.CompetitionName)]
        public string CompetitionName { get; set; }

        [DataMember(Name = "competitionNameInternational")]
        [Comparable(Key = DisplayKey.CompetitionNameInternational)]
        public string CompetitionNameInternational { get; set; }

        [DataMember(Name = "scheduledOn")]
        [Comparable(Key = DisplayKey.ScheduledOn)]
        public DateTime? ScheduledOn { get; set; }

        [DataMember(Name = "country")]
        [Comparable(Key = DisplayKey.MatchCountry)]
        public string Country { get; set; }

        [DataMember(Name = "city")]
        [Comparable(Key = DisplayKey.MatchCity)]
        public string City { get; set; }

        [DataMember(Name = "venue")]
        [Comparable(Key = DisplayKey.VenueName)]
        public string Venue { get; set; }

        [DataMember(Name = "venueNameInternational")]
        [Comparable(Key = DisplayKey.VenueNameInternational)]
        public string VenueNameInternational { get; set; }

        [DataMember(Name = "court")]
        [Comparable(Key = DisplayKey.Court)]
        public string Court { get; set; }

        /// <summary>
        /// Not compared, so a different spectator count never shows up as a setup difference.
        /// </summary>
        [DataMember(Name = "spectatorsCount")]
        public int? SpectatorsCount { get; set; }

        [DataMember(Name = "leagueAbbrev")]
        [Comparable(Key = DisplayKey.LeagueAbbreviation)]
        public string LeagueAbbrev { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// Kept as text, and compared in that text form; the warehouse import turns its match id
        /// value into a string before it lands here.
        /// </summary>
        [DataMember(Name = "matchId")]
        [Comparable(Key = DisplayKey.MatchId)]
        public string MatchId { get; set; }
    }
}
