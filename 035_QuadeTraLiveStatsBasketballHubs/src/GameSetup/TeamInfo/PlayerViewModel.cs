/*
 * Describes one roster player as a data contract: numbering, position, licence, physical and
 * personal details, nationality, several name forms, ids and status flags. Most members carry a
 * Comparable attribute with a DisplayKey. IsActive, the home and away shirt numbers, IsStarter and
 * IsAddedManually carry none. The shirt number is held as a ShirtNumber object but exposed and
 * serialized as a string. Whether the player was added manually is worked out from Id, not stored.
 * IsEmpty reports whether the record holds any of the checked content.
 */
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;

[DataContract]
public class PlayerViewModel : ComparableDetails, IPersonViewModel
{
    /// <summary>
    /// Nullable int kept apart from the string ShirtNumber; IsEmpty does not look at it.
    /// </summary>
    [DataMember(IsRequired = true, Name = JsonKeys.PlayingNumber)]
    [Comparable(Key = DisplayKey.PlayerPlayingNumber)]
    public int? PlayingNumber { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.Position)]
    [Comparable(Key = DisplayKey.PlayerPosition)]
    public string Position { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.License)]
    [Comparable(Key = DisplayKey.PlayerLicense)]
    public string License { get; set; }

    /// <summary>
    /// Sportsman number / jersey number as a string.
    /// </summary>
    [DataMember(IsRequired = true, Name = JsonKeys.ShirtNumber)]
    [Comparable(Key = DisplayKey.PlayerShirtNumber)]
    public string ShirtNumber
    {
        // Reads the string through the backing ShirtNumber object and yields null if that object
        // is null.
        get
        {
            return SortableShirtNumber?.Value;
        }
        set
        {
            // Stores the string by converting it to a ShirtNumber, which depends on an implicit
            // conversion from string defined on that type.
            SortableShirtNumber = value;
        }
    }

    /// <summary>
    /// Backing object for ShirtNumber. It has no DataMember, so only the string form is serialized,
    /// and only the ShirtNumber setter replaces it.
    /// </summary>
    internal ShirtNumber SortableShirtNumber { get; private set; } = new ShirtNumber();

    [DataMember(IsRequired = true, Name = JsonKeys.IsCaptain)]
    [Comparable(Key = DisplayKey.IsCaptain)]
    public bool IsCaptain { get; set; } = false;

    [DataMember(IsRequired = true, Name = JsonKeys.IsActive)]
    public bool IsActive { get; set; } = false;

    [DataMember(IsRequired = false, Name = JsonKeys.Height)]
    [Comparable(Key = DisplayKey.PlayerHeight)]
    public string Height { get; set; }

    /// <summary>
    /// SportClass is a float and Classification a double; IsEmpty checks neither.
    /// </summary>
    [DataMember(IsRequired = false, Name = JsonKeys.SportClass)]
    [Comparable(Key = DisplayKey.SportClass)]
    public float? SportClass { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.Classification)]
    [Comparable(Key = DisplayKey.PlayerClassification)]
    public double? Classification { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.Gender)]
    [Comparable(Key = DisplayKey.PlayerGender)]
    public Gender? Gender { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.Dob)]
    [Comparable(Key = DisplayKey.PlayerDob)]
    public DateTime? Dob { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.Year)]
    [Comparable(Key = DisplayKey.Year)]
    public PlayerYear Year { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.NationalityCode)]
    [Comparable(Key = DisplayKey.PlayerNationalityCode)]
    public string NationalityCode { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.NationalityCodeIoc)]
    [Comparable(Key = DisplayKey.PlayerNationalityCodeIoc)]
    public string NationalityCodeIoc { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.Nationality)]
    [Comparable(Key = DisplayKey.PlayerNationality)]
    public string Nationality { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.ScoreboardName)]
    [Comparable(Key = DisplayKey.PlayerScoreboardName)]
    public string ScoreboardName { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.Country)]
    [Comparable(Key = DisplayKey.PlayerCountry)]
    public string Country { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.Name)]
    [Comparable(Key = DisplayKey.PlayerName)]
    public string Name { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.Surname)]
    [Comparable(Key = DisplayKey.PlayerSurname)]
    public string Surname { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.InternationalName)]
    [Comparable(Key = DisplayKey.PlayerInternationalName)]
    public string InternationalName { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.InternationalSurname)]
    [Comparable(Key = DisplayKey.PlayerInternationalSurname)]
    public string InternationalSurname { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.TvName)]
    [Comparable(Key = DisplayKey.PlayerTvName)]
    public string TvName { get; set; }

    [DataMember(IsRequired = false, Name = "nickName")]
    [Comparable(Key = DisplayKey.PlayerNickname)]
    public string Nickname { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.NamePronunciation)]
    [Comparable(Key = DisplayKey.PlayerNamePronunciation)]
    public string NamePronunciation { get; set; }

    /// <summary>
    /// Starts as an empty IdViewModel when the constructor runs, so IsAddedManually and IsEmpty can
    /// read it; if it is set to null, both throw NullReferenceException.
    /// </summary>
    [DataMember(IsRequired = false, Name = JsonKeys.Id)]
    [Comparable(Key = DisplayKey.PlayerId)]
    public IdViewModel Id { get; set; } = new IdViewModel();

    [DataMember(IsRequired = false, Name = JsonKeys.HomeShirtNumber)]
    public string HomeShirtNumber { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.AwayShirtNumber)]
    public string AwayShirtNumber { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.IsStarter)]
    public bool IsStarter { get; set; } = false;

    /// <summary>
    /// Worked out on each read from Id: a player whose Id has only LiveStatsId 12 reports true, and
    /// one with a QuadeTra or stats-engine id reports false.
    /// </summary>
    [DataMember(IsRequired = false, Name = JsonKeys.IsAddedManually)]
    public bool IsAddedManually => Id.IsManual();

    /// <summary>
    /// True only if Id is empty, both flags are false, Dob, Gender and Year are at their defaults,
    /// and every listed string is null or empty. License, NationalityCode, PlayingNumber,
    /// SportClass, Classification, the home and away shirt numbers and IsStarter are not checked.
    /// So a player with only License "A1" still counts as empty, while one with only ShirtNumber
    /// "7" does not.
    /// </summary>
    public bool IsEmpty()
    {
        return Id.IsEmpty()
            && !IsActive
            && !IsCaptain
            && Dob == null
            && Gender == null
            && Year == default
            && string.IsNullOrEmpty(ShirtNumber)
            && string.IsNullOrEmpty(Name)
            && string.IsNullOrEmpty(Surname)
            && string.IsNullOrEmpty(InternationalName)
            && string.IsNullOrEmpty(InternationalSurname)
            && string.IsNullOrEmpty(Height)
            && string.IsNullOrEmpty(Position)
            && string.IsNullOrEmpty(Country)
            && string.IsNullOrEmpty(NationalityCodeIoc)
            && string.IsNullOrEmpty(Nationality)
            && string.IsNullOrEmpty(ScoreboardName)
            && string.IsNullOrEmpty(TvName)
            && string.IsNullOrEmpty(Nickname)
            && string.IsNullOrEmpty(NamePronunciation);
    }
}
