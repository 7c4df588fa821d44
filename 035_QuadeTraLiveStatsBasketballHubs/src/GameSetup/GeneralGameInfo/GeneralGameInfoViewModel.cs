/*
 * Holds a match's general details as a data contract: number, competition, schedule, location,
 * venue, court, identifiers, gender, game type and options such as neutral venue, court type and
 * foul-type version. Most descriptive members have Comparable display keys. Spectator count,
 * conference flag, gender, game type, neutral venue, court type and foul types have none.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.LocalStorage;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GeneralGameInfo
{
    /// <summary>
    /// Only the match number, competition name, game type and court type are marked required. The
    /// rest may be absent from the serialized data.
    /// </summary>
    [DataContract]
    public class GeneralGameInfoViewModel : ComparableDetails
    {

        [DataMember(IsRequired = true, Name = "number")]
        [Comparable(Key = DisplayKey.MatchNumber)]
        public string Number { get; set; }

        [DataMember(IsRequired = true, Name = "competitionName")]
        [Comparable(Key = DisplayKey.CompetitionName)]
        public string CompetitionName { get; set; }

        /// <summary>
        /// Nullable so that a match with no scheduled time can still be represented.
        /// </summary>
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
        /// Nullable, so an unknown attendance stays distinct from zero spectators.
        /// </summary>
        [DataMember(Name = "spectatorsCount")]
        public int? SpectatorsCount { get; set; }

        [DataMember(Name = "competitionNameInternational")]
        [Comparable(Key = DisplayKey.CompetitionNameInternational)]
        public string CompetitionNameInternational { get; set; }

        [DataMember(Name = "leagueAbbrev")]
        [Comparable(Key = DisplayKey.LeagueAbbreviation)]
        public string LeagueAbbrev { get; set; }

        [DataMember(Name = "isConferenceGame")]
        public bool? IsConferenceGame { get; set; }

        /// <summary>
        /// Starts as a new IdViewModel, so code reading Id on a newly constructed instance does not
        /// meet null.
        /// </summary>
        [DataMember(Name = "id")]
        [Comparable(Key = DisplayKey.MatchId)]
        public IdViewModel Id { get; set; } = new IdViewModel();

        [DataMember(Name = "gender")]
        public Gender Gender { get; set; }

        [DataMember(IsRequired = true, Name = "gameType")]
        public GameTypeDto GameType { get; set; }

        [DataMember(IsRequired = false, Name = "isNeutralVenue")]
        public bool? IsNeutralVenue { get; set; }

        /// <summary>
        /// Marked required although its type is nullable, so the member must be present but its
        /// value may be null.
        /// </summary>
        [DataMember(IsRequired = true, Name = "courtType")]
        public CourtTypeDto? CourtType { get; set; }

        /// <summary>
        /// Optional, and left null when no foul-type version is chosen.
        /// </summary>
        [DataMember(IsRequired = false, Name = "foulTypes")]
        public FoulTypesVersion? FoulTypes { get; set; }
    }
}
