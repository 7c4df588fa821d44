using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common
{
    /// <summary>
    /// Represents a country.
    /// </summary>
    [DataContract]
    public sealed record CountryDto
    {
        /// <summary>
        /// The full name of the country
        /// </summary>
        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public required string Name { get;  init;}

        /// <summary>
        /// ISO 3166-1 alpha-2 code
        /// </summary>
        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public required string Code { get;  init;}

        /// <summary>
        /// Country code defined by the International Olympic Committee
        /// </summary>
        [DataMember(Name = "internationalOlympicCommitteeCode")]
        [JsonPropertyName("internationalOlympicCommitteeCode")]
        public required string InternationalOlympicCommitteeCode { get;  init;}
    }
}
