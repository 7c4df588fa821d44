/*
 * Describes a player on a roster, with identity, names in several forms, shirt numbers,
 * nationality, birth date, gender, photo and statistics. Several keys differ from the property
 * names, for example TVName, dob, competitionStatistics and customValues.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public sealed class Player
{
    [DataMember(Name = "pno")]
    public int? Pno { get; set; }

    [DataMember(Name = "firstName")]
    public string? FirstName { get; set; }

    [DataMember(Name = "familyName")]
    public string? FamilyName { get; set; }

    [DataMember(Name = "license")]
    public string? License { get; set; }

    /// <summary>
    /// A double, so a fractional height is kept as given.
    /// </summary>
    [DataMember(Name = "height")]
    public double? Height { get; set; }

    [DataMember(Name = "sportClass")]
    public string? SportClass { get; set; }

    /// <summary>
    /// Three shirt numbers are kept apart: this one and the home and away ones further down. All
    /// are strings, so a value such as "00" stays distinct from "0".
    /// </summary>
    [DataMember(Name = "shirtNumber")]
    public string? ShirtNumber { get; set; }

    [DataMember(Name = "playingPosition")]
    public string? PlayingPosition { get; set; }

    [DataMember(Name = "isStarter")]
    public bool? IsStarter { get; set; }

    [DataMember(Name = "isCaptain")]
    public bool? IsCaptain { get; set; }

    [DataMember(Name = "scoreboardName")]
    public string? ScoreboardName { get; set; }

    [DataMember(Name = "TVName")]
    public string? TvName { get; set; }

    [DataMember(Name = "internationalFamilyName")]
    public string? InternationalFamilyName { get; set; }

    [DataMember(Name = "internationalFirstName")]
    public string? InternationalFirstName { get; set; }

    [DataMember(Name = "nickName")]
    public string? NickName { get; set; }

    [DataMember(Name = "website")]
    public string? Website { get; set; }

    [DataMember(Name = "internationalReference")]
    public string? InternationalReference { get; set; }

    [DataMember(Name = "namePronunciation")]
    public string? NamePronunciation { get; set; }

    [DataMember(Name = "nationalityCode")]
    public string? NationalityCode { get; set; }

    [DataMember(Name = "nationalityCodeIOC")]
    public string? NationalityCodeIoc { get; set; }

    [DataMember(Name = "nationality")]
    public string? Nationality { get; set; }

    /// <summary>
    /// Read through DateConverter, a different converter from the ones Match uses for its times.
    /// </summary>
    [JsonConverter(typeof(DateConverter))]
    [DataMember(Name = "dob")]
    public DateTime? DateOfBirth { get; set; }

    [JsonConverter(typeof(EnumSerializer))]
    [DataMember(Name = "gender")]
    public Gender? Gender { get; set; }

    /// <summary>
    /// As an Image, the photo is read through ImageConverter, so an array-shaped photo becomes
    /// null.
    /// </summary>
    [DataMember(Name = "photo")]
    public Image? Photo { get; set; }

    [DataMember(Name = "competitionStatistics")]
    public Statistics? Statistics { get; set; }

    [DataMember(Name = "homeShirtNumber")]
    public string? HomeShirtNumber { get; set; }

    [DataMember(Name = "awayShirtNumber")]
    public string? AwayShirtNumber { get; set; }

    /// <summary>
    /// The JSON key customValues fills PlayerDetails, which holds the player year.
    /// </summary>
    [DataMember(Name = "customValues")]
    public PlayerDetails? Details { get; set; }

    [DataMember(Name = "id")]
    public Id Id { get; set; } = new();
}
