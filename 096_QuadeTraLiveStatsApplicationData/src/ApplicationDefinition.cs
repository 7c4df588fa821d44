using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.ApplicationData.Contracts.V1;

/// <summary>
/// The definition of an engine application.
/// </summary>
[DataContract]
public sealed record ApplicationDefinition
{
    /// <summary>
    /// Gets the unique SportsDB identifier for the sport associated with this application.
    /// </summary>
    /// <example>1</example>
    [DataMember(Name = "sportId")]
    [JsonPropertyName("sportId")]
    public required int SportId { get; init; }

    /// <summary>
    /// Gets the league ID associated with this application. An empty value signifies this application will serve all
    /// leagues within <see cref="SportId"/>.
    /// </summary>
    /// <example>MELTANIA</example>
    [DataMember(Name = "league")]
    [JsonPropertyName("league")]
    public required string League { get; init; }

    /// <summary>
    /// Gets the unique identifier for the application associated with this LivestatsConsumer host.
    /// </summary>
    /// <example>1</example>
    [DataMember(Name = "applicationId")]
    [JsonPropertyName("applicationId")]
    public required int ApplicationId { get; init; }
}
