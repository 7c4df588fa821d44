using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

/// <summary>
/// Inherits every person field, so serialized officials carry the person shape plus role, order and
/// shirt number. Sealed, so no further subtypes extend this contract.
/// </summary>
[DataContract]
public sealed record OfficialDto : PersonDto
{
    /// <summary>
    /// Values as defined in the MNO enumeration with key `officialRoleType`
    /// </summary>
    [DataMember(Name = "role")]
    [JsonPropertyName("role")]
    public required string? Role { get; init; }

    /// <summary>
    /// Specifies the order in which the official should be listed in the team lineup. If the official type is a main referee, then set 1; if it is an auxiliary referee, then set 2; if it is a reserve referee, then set 3.
    /// </summary>
    [DataMember(Name = "order")]
    [JsonPropertyName("order")]
    public required int? Order { get; init; }

    /// <summary>
    /// Stat Crew field for *Numero* / *Back number*. Up to two numeric digits.
    /// </summary>
    [DataMember(Name = "shirtNumber")]
    [JsonPropertyName("shirtNumber")]
    public required string? ShirtNumber { get; init; }
}
