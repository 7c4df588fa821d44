/*
 * Carries one license: its code, name, product and sport, its expiry and generation dates, an
 * active flag, its options and the fixtures it covers, serialized under matching DataContract and
 * JSON names.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.License.Contracts.V1;

[DataContract]
public sealed record LicenseData
{
    [DataMember(Name = "licenseCode")]
    [JsonPropertyName("licenseCode")]
    public required string LicenseCode { get; init; }

    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public required string Name { get; init; }

    [DataMember(Name = "product")]
    [JsonPropertyName("product")]
    public required string Product { get; init; }

    [DataMember(Name = "sport")]
    [JsonPropertyName("sport")]
    public required string Sport { get; init; }

    [DataMember(Name = "expiryDate")]
    [JsonPropertyName("expiryDate")]
    public required DateTime ExpiryDate { get; init; }

    /// <summary>
    /// GenerationDate is written under the wire name generationData, so payloads and readers must
    /// use that key.
    /// </summary>
    [DataMember(Name = "generationData")]
    [JsonPropertyName("generationData")]
    public required DateTime GenerationDate { get; init; }

    /// <summary>
    /// IsActive is stored as given, and nothing here compares it with ExpiryDate.
    /// </summary>
    [DataMember(Name = "isActive")]
    [JsonPropertyName("isActive")]
    public required bool IsActive { get; init; }

    /// <summary>
    /// Record equality compares LicenseOptions and Fixtures by array reference, not by their
    /// contents.
    /// </summary>
    [DataMember(Name = "licenseOptions")]
    [JsonPropertyName("licenseOptions")]
    public required LicenseOption[] LicenseOptions { get; init; } = [];

    [DataMember(Name = "fixtures")]
    [JsonPropertyName("fixtures")]
    public required FixtureMetadata[] Fixtures { get; init; } = [];
}
