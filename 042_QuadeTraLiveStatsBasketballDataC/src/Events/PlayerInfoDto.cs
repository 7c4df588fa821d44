/*
 * Describes one player for serialization: identifiers, names, position and shirt, captain and
 * active flags, physical and classification data, and display details. The type is marked
 * obsolete. Only the full constructor turns a missing position into an empty string and gives Year
 * its explicit default.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using QuadeTra.LiveStats.DataContracts.Events;
using System;
using System.Runtime.Serialization;

[Obsolete("Obsoleted on 2025-02-28")]
[DataContract]
public class PlayerInfoDto
{
    [DataMember(Name = "playerId")]
    public int PlayerId { get; set; }

    [DataMember(Name = "name")]
    public string? Name { get; set; }

    [DataMember(Name = "surname")]
    public string? Surname { get; set; }

    [DataMember(Name = "internationalName")]
    public string? InternationalName { get; set; }

    [DataMember(Name = "internationalSurname")]
    public string? InternationalSurname { get; set; }

    /// <summary>
    /// ExternalId is an int and DwhExternalId a string, so the two identifiers cannot be compared
    /// directly.
    /// </summary>
    [DataMember(Name = "externalId")]
    public int ExternalId { get; set; }

    [DataMember(Name = "dwhExternalId")]
    public string? DwhExternalId { get; set; }

    [DataMember(Name = "position")]
    public string? Position { get; set; }

    [DataMember(Name = "shirtNumber")]
    public string? ShirtNumber { get; set; }

    [DataMember(Name = "isCaptain")]
    public bool IsCaptain { get; set; }

    [DataMember(Name = "isActive")]
    public bool IsActive { get; set; }

    /// <summary>
    /// Height and Dob are free strings, so this type enforces no unit or date format.
    /// </summary>
    [DataMember(Name = "height")]
    public string? Height { get; set; }

    /// <summary>
    /// SportClass is a nullable float and Classification a nullable double; they are separate
    /// members, and the constructor takes them at opposite ends of its list.
    /// </summary>
    [DataMember(Name = "sportClass")]
    public float? SportClass { get; set; }

    [DataMember(Name = "classification")]
    public double? Classification { get; set; }

    [DataMember(Name = "gender")]
    public string? Gender { get; set; }

    [DataMember(Name = "tvName")]
    public string? TvName { get; set; }

    [DataMember(Name = "dob")]
    public string? Dob { get; set; }

    /// <summary>
    /// Year is a PlayerYearDto value; when the constructor argument is omitted it becomes
    /// NotSpecified.
    /// </summary>
    [DataMember(Name = "year")]
    public PlayerYearDto Year { get; set; }

    [DataMember(Name = "nickname")]
    public string? Nickname { get; set; }

    [DataMember(Name = "nationalityCode")]
    public string? NationalityCode { get; set; }

    [DataMember(Name = "nationalityCodeIoc")]
    public string? NationalityCodeIoc { get; set; }

    [DataMember(Name = "nationality")]
    public string? Nationality { get; set; }

    [DataMember(Name = "namePronunciation")]
    public string? NamePronunciation { get; set; }

    [DataMember(Name = "scoreboardName")]
    public string? ScoreboardName { get; set; }

    public PlayerInfoDto()
    {
    }

    /// <summary>
    /// The first thirteen parameters are mandatory and the rest are optional with null defaults, so
    /// callers can name only the later values they have; sportClass comes last even though its
    /// property sits before Classification.
    /// </summary>
    public PlayerInfoDto(
        int playerId,
        string? name,
        string? surname,
        string? internationalName,
        string? internationalSurname,
        int externalId,
        string? dwhExternalId,
        string? position,
        string? shirtNumber,
        bool isCaptain,
        bool isActive,
        string? height,
        double? classification,
        string? gender = null,
        string? tvName = null,
        string? dob = null,
        PlayerYearDto year = PlayerYearDto.NotSpecified,
        string? nickname = null,
        string? nationalityCode = null,
        string? nationalityCodeIoc = null,
        string? nationality = null,
        string? namePronunciation = null,
        string? scoreboardName = null,
        float? sportClass = null)
    {
        PlayerId = playerId;
        Name = name;
        Surname = surname;
        InternationalName = internationalName;
        InternationalSurname = internationalSurname;
        ExternalId = externalId;
        DwhExternalId = dwhExternalId;
        // A null position becomes an empty string, so Position is non-null right after this
        // constructor, while the parameterless constructor leaves it null.
        Position = position ?? string.Empty;
        ShirtNumber = shirtNumber;
        IsCaptain = isCaptain;
        IsActive = isActive;
        Height = height;
        Classification = classification;
        Gender = gender;
        TvName = tvName;
        Dob = dob;
        Year = year;
        Nickname = nickname;
        NationalityCode = nationalityCode;
        NationalityCodeIoc = nationalityCodeIoc;
        Nationality = nationality;
        NamePronunciation = namePronunciation;
        ScoreboardName = scoreboardName;
        SportClass = sportClass;
    }
}
