using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common
{
    /// <summary>
    /// Data model for setup info
    /// </summary>
    [DataContract]
    public record SetupDto
    {
        /// <summary>
        /// Number of players
        /// </summary>
        [DataMember(Name = "numberOfPlayers"), JsonPropertyName("numberOfPlayers")]
        public required int? NumberOfPlayers { get; init; }

        /// <summary>
        /// Custom efficiency formula (only present if present, otherwise null)
        /// </summary>
        [DataMember(Name = "customEfficiencyFormula"), JsonPropertyName("customEfficiencyFormula")]
        public required string CustomEfficiencyFormula { get; init; }
    }
}
