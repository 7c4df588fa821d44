/*
 * Maps a REST match model onto the data contract sent to clients. Most fields are copied
 * one-to-one. FixtureId is taken from the REST stream key, and the header and footer image URLs
 * are picked out of the REST image list by image type. A null source leaves every member at its
 * default: zero ids, DateTime.MinValue times and null strings.
 */
using System;
using System.Runtime.Serialization;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums;
using RestMatch = QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Match;

namespace QuadeTra.LiveStats.Basketball.Hubs.Licensing.DataContracts
{
    [DataContract]
    public class Match
    {
        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        [DataMember(Name = "matchNumber", IsRequired = false)]
        public int MatchNumber { get; set; }

        [DataMember(Name = "matchName", IsRequired = false)]
        public string MatchName { get; set; }

        [DataMember(Name = "competitionName", IsRequired = false)]
        public string CompetitionName { get; set; }

        [DataMember(Name = "competitionNameInternational", IsRequired = false)]
        public string CompetitionNameInternational { get; set; }

        [DataMember(Name = "venueName", IsRequired = false)]
        public string VenueName { get; set; }

        [DataMember(Name = "matchTime")]
        public DateTime MatchTime { get; set; }

        [DataMember(Name = "matchTimeUtc")]
        public DateTime MatchTimeUtc { get; set; }

        [DataMember(Name = "externalId", IsRequired = false)]
        public string ExternalId { get; set; }

        [DataMember(Name = "fixtureId", IsRequired = false)]
        public string FixtureId { get; set; }

        [DataMember(Name = "homeTeamName", IsRequired = false)]
        public string HomeTeamName { get; set; }

        [DataMember(Name = "homeTeamNameInternational", IsRequired = false)]
        public string HomeTeamNameInternational { get; set; }

        [DataMember(Name = "homeTeamCode", IsRequired = false)]
        public string HomeTeamCode { get; set; }

        [DataMember(Name = "homeTeamCodeInternational", IsRequired = false)]
        public string HomeTeamCodeInternational { get; set; }

        [DataMember(Name = "awayTeamName", IsRequired = false)]
        public string AwayTeamName { get; set; }

        [DataMember(Name = "awayTeamNameInternational", IsRequired = false)]
        public string AwayTeamNameInternational { get; set; }

        [DataMember(Name = "awayTeamCode", IsRequired = false)]
        public string AwayTeamCode { get; set; }

        [DataMember(Name = "awayTeamCodeInternational", IsRequired = false)]
        public string AwayTeamCodeInternational { get; set; }

        [DataMember(Name = "headerImageUrl", IsRequired = false)]
        public string HeaderImageUrl { get; set; }

        [DataMember(Name = "footerImageUrl", IsRequired = false)]
        public string FooterImageUrl { get; set; }

        /// <summary>
        /// A null restMatch yields an object with all defaults rather than an exception, so callers
        /// get an empty match instead of null.
        /// </summary>
        public Match(RestMatch restMatch)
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
            // Both times are copied as given; neither is derived from the other, so they only
            // agree if the REST source sends consistent values.
            MatchTime = restMatch.MatchTime;
            MatchTimeUtc = restMatch.MatchTimeUtc;
            ExternalId = restMatch.ExternalId;
            // The fixture id sent to clients is the REST StreamKey, not MatchId or ExternalId, so
            // changing the source here changes which identifier clients pass back as a fixture id.
            FixtureId = restMatch.StreamKey;
            HomeTeamName = restMatch.HomeTeamName;
            HomeTeamNameInternational = restMatch.HomeTeamNameInternational;
            HomeTeamCode = restMatch.HomeTeamCode;
            HomeTeamCodeInternational = restMatch.HomeTeamCodeInternational;
            AwayTeamName = restMatch.AwayTeamName;
            AwayTeamNameInternational = restMatch.AwayTeamNameInternational;
            AwayTeamCode = restMatch.AwayTeamCode;
            AwayTeamCodeInternational = restMatch.AwayTeamCodeInternational;
            // A null image list gives null through the null-conditional operators, and so does a
            // list with no header image. If several header images exist, the first one in list
            // order wins; for example, two Header entries followed by a Footer give the first
            // Header's URL here.
            HeaderImageUrl = restMatch.Images?.FirstOrDefault(i => i.ImageType == ImageType.Header)?.ImageUrl;
            // This is the same lookup by type as the header image, so it is independent of where
            // the footer entry sits relative to the header entries.
            FooterImageUrl = restMatch.Images?.FirstOrDefault(i => i.ImageType == ImageType.Footer)?.ImageUrl;
        }
    }
}
