/*
 * One match listed in a license, with names, teams, venue, times, identifiers and attached images,
 * all read from JSON by DataMember names.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.GeneralRestModels;

namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels
{
    [DataContract]
    public class Match
    {
        /// <summary>
        /// Absent ints deserialize to 0, so a MatchId or MatchNumber of 0 can mean the field was
        /// missing.
        /// </summary>
        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        [DataMember(Name = "matchNumber")]
        public int MatchNumber { get; set; }

        [DataMember(Name = "matchName")]
        public string MatchName { get; set; }

        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; set; }

        [DataMember(Name = "competitionNameInternational")]
        public string CompetitionNameInternational { get; set; }

        [DataMember(Name = "venueName")]
        public string VenueName { get; set; }

        /// <summary>
        /// Local and UTC times arrive as separate fields. Nothing here converts one to the other,
        /// so each is only as correct as the service sent it.
        /// </summary>
        [DataMember(Name = "matchTime")]
        public DateTime MatchTime { get; set; }

        [DataMember(Name = "matchTimeUtc")]
        public DateTime MatchTimeUtc { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "streamKey")]
        public string StreamKey { get; set; }

        [DataMember(Name = "homeTeamName")]
        public string HomeTeamName { get; set; }

        /// <summary>
        /// Each team name and code has an International twin sent separately; neither is derived
        /// from the other here.
        /// </summary>
        [DataMember(Name = "homeTeamNameInternational")]
        public string HomeTeamNameInternational { get; set; }

        [DataMember(Name = "homeTeamCode")]
        public string HomeTeamCode { get; set; }

        [DataMember(Name = "homeTeamCodeInternational")]
        public string HomeTeamCodeInternational { get; set; }

        [DataMember(Name = "awayTeamName")]
        public string AwayTeamName { get; set; }

        [DataMember(Name = "awayTeamNameInternational")]
        public string AwayTeamNameInternational { get; set; }

        [DataMember(Name = "awayTeamCode")]
        public string AwayTeamCode { get; set; }

        [DataMember(Name = "awayTeamCodeInternational")]
        public string AwayTeamCodeInternational { get; set; }

        /// <summary>
        /// Null when the JSON omits "images". Each entry's ImageUrl can be downloaded through
        /// GetImage.
        /// </summary>
        [DataMember(Name = "images")]
        public Image[] Images { get; set; }
    }
}
