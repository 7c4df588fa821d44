/*
 * Describes the league a match belongs to, with local and international names, country codes,
 * region and logo. GeographicRegion is read through EnumSerializer. Logo is an Image, so it goes
 * through ImageConverter, and an array-shaped logo ends up null. Id starts as an empty Id, so it
 * is non-null when the key is absent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public sealed class League
{
    [DataMember(Name = "leagueName")]
    public string? LeagueName { get; set; }

    [DataMember(Name = "leagueAbbrev")]
    public string? LeagueAbbrev { get; set; }

    [DataMember(Name = "leagueNameInternational")]
    public string? LeagueNameInternational { get; set; }

    [DataMember(Name = "leagueAbbrevInternational")]
    public string? LeagueAbbrevInternational { get; set; }

    [DataMember(Name = "countryCode")]
    public string? CountryCode { get; set; }

    [DataMember(Name = "countryCodeIOC")]
    public string? CountryCodeIoc { get; set; }

    [DataMember(Name = "country")]
    public string? Country { get; set; }

    [JsonConverter(typeof(EnumSerializer))]
    [DataMember(Name = "geographicRegion")]
    public GeographicRegion? GeographicRegion { get; set; }

    [DataMember(Name = "logo")]
    public Image? Logo { get; set; }

    [DataMember(Name = "id")]
    public Id Id { get; set; } = new();
}
