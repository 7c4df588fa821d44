/*
 * Holds one image's metadata per key (T1, S1, M1, L1), each held in an ImageInfoDto and serialized
 * under that same key by both the data-contract and System.Text.Json serializers.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common
{
    /// <summary>
    /// Represents image resources.
    /// </summary>
    [DataContract]
    public sealed record ImageSetDto
    {
        /// <summary>
        /// All four properties are required and init-only, so callers must set each one when
        /// creating the record and cannot change them afterwards.
        /// </summary>
        [DataMember(Name = "T1")]
        [JsonPropertyName("T1")]
        public required ImageInfoDto T1 { get;  init;}

        [DataMember(Name = "S1")]
        [JsonPropertyName("S1")]
        public required ImageInfoDto S1 { get;  init;}

        [DataMember(Name = "M1")]
        [JsonPropertyName("M1")]
        public required ImageInfoDto M1 { get;  init;}

        [DataMember(Name = "L1")]
        [JsonPropertyName("L1")]
        public required ImageInfoDto L1 { get;  init;}
    }
}
