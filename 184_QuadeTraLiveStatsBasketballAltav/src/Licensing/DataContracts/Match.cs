/*
 * Flattens a match from the licensing REST client into a serializable contract. It carries the
 * match's ids and name, its local and UTC times, competition and venue, and the home and away team
 * names and codes. The constructor copies most fields one to one, renames the REST stream key to
 * FixtureId, and picks the header and footer image URLs out of the match's image list. No member
 * is marked required, so missing values deserialize as their type defaults.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;

    using RestModels = QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels;
    using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums;
    using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.GeneralRestModels;

    [DataContract]
    public class Match
    {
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
        /// MatchTime and MatchTimeUtc are copied unchanged from the REST model, with no time-zone
        /// conversion here, so how they relate depends wholly on the source.
        /// </summary>
        [DataMember(Name = "matchTime")]
        public DateTime MatchTime { get; set; }

        [DataMember(Name = "matchTimeUtc")]
        public DateTime MatchTimeUtc { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// Filled from the REST model's StreamKey, not from a field named FixtureId.
        /// </summary>
        [DataMember(Name = "fixtureId")]
        public string FixtureId { get; set; }

        [DataMember(Name = "homeTeamName")]
        public string HomeTeamName { get; set; }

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
        /// The header and footer URLs are null when the REST match carries no image of that type.
        /// </summary>
        [DataMember(Name = "headerImageUrl")]
        public string HeaderImageUrl { get; set; }

        [DataMember(Name = "footerImageUrl")]
        public string FooterImageUrl { get; set; }

        /// <summary>
        /// A null restMatch returns early and yields an instance with all defaults: zero ids, null
        /// strings and DateTime.MinValue for both times.
        /// </summary>
        public Match(RestModels.Match restMatch)
        {
            if (restMatch == null)
            {
                return;
            }
            MatchId = restMatch.MatchId;
            MatchNumber = restMatch.MatchNumber;
            MatchName = restMatch.MatchName;
            CompetitionName = restMatch.CompetitionName;
            CompetitionNameInternational = restMatch.CompetitionNameInternational;
            VenueName = restMatch.VenueName;
            MatchTime = restMatch.MatchTime;
            MatchTimeUtc = restMatch.MatchTimeUtc;
            ExternalId = restMatch.ExternalId;
            FixtureId = restMatch.StreamKey;
            HomeTeamName = restMatch.HomeTeamName;
            HomeTeamNameInternational = restMatch.HomeTeamNameInternational;
            HomeTeamCode = restMatch.HomeTeamCode;
            HomeTeamCodeInternational = restMatch.HomeTeamCodeInternational;
            AwayTeamName = restMatch.AwayTeamName;
            AwayTeamNameInternational = restMatch.AwayTeamNameInternational;
            AwayTeamCode = restMatch.AwayTeamCode;
            AwayTeamCodeInternational = restMatch.AwayTeamCodeInternational;
            // If Images is null, the null-conditional chain gives null instead of throwing. If
            // several images share a type, the first in list order wins; if none matches, the URL
            // is null.
            HeaderImageUrl = restMatch.Images?.FirstOrDefault(i => i.ImageType == ImageType.Header)?.ImageUrl;
            FooterImageUrl = restMatch.Images?.FirstOrDefault(i => i.ImageType == ImageType.Footer)?.ImageUrl;
        }
    }
}
