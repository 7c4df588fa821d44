using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

/// <summary>
/// Base person contract; not sealed because officials derive from it. Every member must be assigned
/// when constructed, though only Id is non-nullable.
/// </summary>
[DataContract]
public record PersonDto
{
    /// <summary>
    /// The only non-nullable member, so a person always has an identifier object once built.
    /// </summary>
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public required IdDto Id { get; init; }

    /// <summary>
    /// Person's first name.
    /// </summary>
    [DataMember(Name = "firstName")]
    [JsonPropertyName("firstName")]
    public required string? FirstName { get; init; }

    /// <summary>
    /// Person's last name.
    /// </summary>
    [DataMember(Name = "lastName")]
    [JsonPropertyName("lastName")]
    public required string? LastName { get; init; }

    /// <summary>
    /// Internationalized version of the Person's firstName.
    /// </summary>
    [DataMember(Name = "internationalFirstName")]
    [JsonPropertyName("internationalFirstName")]
    public required string? InternationalFirstName { get; init; }

    /// <summary>
    /// Internationalized version of the Person's lastName.
    /// </summary>
    [DataMember(Name = "internationalLastName")]
    [JsonPropertyName("internationalLastName")]
    public required string? InternationalLastName { get; init; }

    /// <summary>
    /// Person's nickname or preferred first name.
    /// </summary>
    [DataMember(Name = "nickname")]
    [JsonPropertyName("nickname")]
    public required string? Nickname { get; init; }

    /// <summary>
    /// What the person wishes to be shown as on their name on the TV.
    /// </summary>
    [DataMember(Name = "TVName")]
    [JsonPropertyName("TVName")]
    public required string? TvName { get; init; }

    /// <summary>
    /// Free text with no shown format rules.
    /// </summary>
    [DataMember(Name = "namePronunciation")]
    [JsonPropertyName("namePronunciation")]
    public required string? NamePronunciation { get; init; }

    /// <summary>
    /// Person's nationality.
    /// </summary>
    [DataMember(Name = "nationality")]
    [JsonPropertyName("nationality")]
    public required NationalityDto? Nationality { get; init; }

    /// <summary>
    /// Country the person represents in sport, held as a country value apart from nationality.
    /// </summary>
    [DataMember(Name = "sportCountry")]
    [JsonPropertyName("sportCountry")]
    public required CountryDto? SportCountry { get; init; }

    /// <summary>
    /// The person's date of birth.
    /// </summary>
    [DataMember(Name = "dateOfBirth")]
    [JsonPropertyName("dateOfBirth")]
    public required DateOnly? DateOfBirth { get; init; }

    /// <summary>
    /// The gender of the person. <code>male: The person is male</code> <code>female: The person is female</code> <code>unknown: The gender of the person is unknown</code>
    /// </summary>
    [DataMember(Name = "gender")]
    [JsonPropertyName("gender")]
    public required string? Gender { get; init; }

    /// <summary>
    /// For official, who is an MELTANIA referee
    /// </summary>
    [DataMember(Name = "license")]
    [JsonPropertyName("license")]
    public required string? License { get; init; }
}
