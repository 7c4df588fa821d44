/*
 * Describes a competition as read from and written to JSON by Newtonsoft.Json, which takes each
 * JSON key from the DataMember name because the class is marked DataContract. The enum fields go
 * through EnumSerializer. Images are held as a flat list of ImageInfo. Id and Images start
 * non-null, so a payload that omits them still yields usable objects.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public sealed class Competition
{
    [DataMember(Name = "competitionName")]
    public string? CompetitionName { get; set; }

    [DataMember(Name = "competitionAbbrev")]
    public string? CompetitionAbbrev { get; set; }

    [DataMember(Name = "competitionNameInternational")]
    public string? CompetitionNameInternational { get; set; }

    [DataMember(Name = "competitionAbbrevInternational")]
    public string? CompetitionAbbrevInternational { get; set; }

    /// <summary>
    /// Nullable, so a missing or null standard stays distinct from every enum value.
    /// </summary>
    [JsonConverter(typeof(EnumSerializer))]
    [DataMember(Name = "standard")]
    public CompetitionStandard? Standard { get; set; }

    [DataMember(Name = "twitter")]
    public string? Twitter { get; set; }

    [JsonConverter(typeof(EnumSerializer))]
    [DataMember(Name = "gender")]
    public CompetitionGender? Gender { get; set; }

    [DataMember(Name = "year")]
    public int? Year { get; set; }

    [JsonConverter(typeof(EnumSerializer))]
    [DataMember(Name = "ageGroup")]
    public AgeGroup? AgeGroup { get; set; }

    [DataMember(Name = "id")]
    public Id Id { get; set; } = new();

    [DataMember(Name = "images")]
    public ImageInfo[] Images { get; set; } = Array.Empty<ImageInfo>();
}
