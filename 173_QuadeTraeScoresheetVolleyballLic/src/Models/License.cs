/*
 * Describes a decoded license and the matches it covers. LicenseService keeps this JSON inside
 * stored license entities and reads it back with this type. When LicenseService.TranslateLicense
 * deserializes it, IsActive and LastUpdatedTimeUtc are overwritten with the stored entity's
 * values, and Matches is trimmed, so those three members do not come from the license payload
 * alone.
 */
using QuadeTra.eScoresheet.Volleyball.Licensing.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Licensing.Models
{
    [DataContract]
    public class License
    {
        [DataMember(Name = "licenseCode")]
        public string LicenseCode { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "isActive")]
        public bool IsActive { get; set; }

        [DataMember(Name = "lastUpdatedTimeUtc")]
        public DateTime LastUpdatedTimeUtc { get; set; }

        [DataMember(Name = "expiryDate")]
        public DateTime ExpiryDate { get; set; }

        [DataMember(Name = "generationDate")]
        public DateTime GenerationDate { get; set; }

        /// <summary>
        /// This member is read and written through LicenseOptionsConverter instead of having JSON
        /// members mapped straight onto the LicenseOptions properties.
        /// </summary>
        [DataMember(Name = "licenseOptions")]
        [JsonConverter(typeof(LicenseOptionsConverter))]
        public LicenseOptions LicenseOptions { get; set; }

        /// <summary>
        /// This may be null or empty. After translation it holds only matches that have no local
        /// game yet, and each of them has Court filled in.
        /// </summary>
        [DataMember(Name = "matches")]
        public LicensedMatch[] Matches { get; set; }
    }

    public class LicensedMatch
    {
        [DataMember(Name = "streamKey")]
        public string StreamKey { get; set; }

        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; set; }

        [DataMember(Name = "competitionNameInternational")]
        public string CompetitionNameInternational { get; set; }

        [DataMember(Name = "homeTeamName")]
        public string HomeTeamName { get; set; }

        [DataMember(Name = "homeTeamNameInternational")]
        public string HomeTeamNameInternational { get; set; }

        [DataMember(Name = "awayTeamName")]
        public string AwayTeamName { get; set; }

        [DataMember(Name = "awayTeamNameInternational")]
        public string AwayTeamNameInternational { get; set; }

        [DataMember(Name = "venueName")]
        public string VenueName { get; set; }

        [DataMember(Name = "court")]
        public string Court { get; set; }

        /// <summary>
        /// Each match carries two times: this one goes through UtcDateTimeConverter, while
        /// MatchTime below goes through DateTimeConverter.
        /// </summary>
        [JsonConverter(typeof(UtcDateTimeConverter))]
        [DataMember(Name = "matchTimeUtc")]
        public DateTime MatchTimeUtc { get; set; }

        [JsonConverter(typeof(DateTimeConverter))]
        [DataMember(Name = "matchTime")]
        public DateTime MatchTime { get; set; }
    }
}
