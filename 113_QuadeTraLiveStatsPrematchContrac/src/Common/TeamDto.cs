using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

/// <summary>
/// Every member is both a DataMember and a JsonPropertyName with the same name, so the DataContract
/// and System.Text.Json forms share one set of keys. Renaming a key in only one attribute makes the
/// two formats disagree. Because of the DataContract attribute, only members marked DataMember are
/// written by the data-contract serializer.
/// </summary>
[DataContract]
public sealed record TeamDto
{
    /// <summary>
    /// A unique identifier for the competitor.
    /// </summary>
    [DataMember(Name = "id"), JsonPropertyName("id")]
    public required IdDto Id
    {
        get;
        // With required plus init, this can only be set in an object initializer, and the compiler
        // rejects creation without it. System.Text.Json in .NET 8 also treats required as
        // mandatory, so JSON without this key fails to deserialize.
        init;
    }

    /// <summary>
    /// Name of the team.
    /// </summary>
    [DataMember(Name = "name"), JsonPropertyName("name")]
    public required string Name
    {
        get;
        init;
    }

    /// <summary>
    /// Abbreviated name of the team.
    /// </summary>
    [DataMember(Name = "shortName"), JsonPropertyName("shortName")]
    public required string ShortName
    {
        get;
        init;
    }

    /// <summary>
    /// Abbreviated team code (when available).
    /// </summary>
    [DataMember(Name = "shortTeamCode"), JsonPropertyName("shortTeamCode")]
    public required string ShortTeamCode
    {
        get;
        init;
    }

    /// <summary>
    /// International name of the team.
    /// </summary>
    [DataMember(Name = "internationalName"), JsonPropertyName("internationalName")]
    public required string InternationalName
    {
        get;
        init;
    }

    /// <summary>
    /// Abbreviated international name of the team.
    /// </summary>
    [DataMember(Name = "internationalShortName"), JsonPropertyName("internationalShortName")]
    public required string InternationalShortName
    {
        get;
        init;
    }

    /// <summary>
    /// Abbreviated international team code (when available).
    /// </summary>
    [DataMember(Name = "internationalShortTeamCode"), JsonPropertyName("internationalShortTeamCode")]
    public required string InternationalShortTeamCode
    {
        get;
        init;
    }

    /// <summary>
    /// The country comes as a nested object, so being required only means the key must be present.
    /// Its own rules come from CountryDto.
    /// </summary>
    [DataMember(Name = "country"), JsonPropertyName("country")]
    public required CountryDto Country
    {
        get;
        init;
    }

    /// <summary>
    /// International abbreviated team descriptor.
    /// </summary>
    [DataMember(Name = "internationalReference"), JsonPropertyName("internationalReference")]
    public required string InternationalReference
    {
        get;
        init;
    }

    /// <summary>
    /// URL for the team's website.
    /// </summary>
    [DataMember(Name = "website"), JsonPropertyName("website")]
    public required string Website
    {
        get;
        init;
    }

    /// <summary>
    /// Indicates whether the game between the competitors is an exhibition game or not. True indicates that the games is an exhibition games (as in MELTANIA pre-season games for example).
    /// </summary>
    [DataMember(Name = "isExhibition"), JsonPropertyName("isExhibition")]
    public required bool? IsExhibition
    {
        // The key must be present, but null is accepted. Null means not stated, which is different
        // from false.
        get;
        init;
    }

    /// <summary>
    /// Indicates whether a team is the competitor hosting the game or not.
    /// </summary>
    [DataMember(Name = "isHomeCompetitor"), JsonPropertyName("isHomeCompetitor")]
    public required bool? IsHomeCompetitor
    {
        get;
        init;
    }

    /// <summary>
    /// As a record, value equality compares this nested object through its own Equals.
    /// </summary>
    [DataMember(Name = "logo"), JsonPropertyName("logo")]
    public required ImageSetDto Logo
    {
        get;
        init;
    }
}
