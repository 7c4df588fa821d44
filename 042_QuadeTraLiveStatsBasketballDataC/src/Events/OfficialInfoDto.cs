/*
 * Describes one game official: identifiers, names in local and international form, official type,
 * shirt number and display details, serialized under the given keys. The type is marked obsolete,
 * and only some of its members can be filled through the constructor.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using System;
using System.Runtime.Serialization;

[Obsolete("Obsoleted on 2025-02-28")]
[DataContract]
public sealed class OfficialInfoDto
{
    [DataMember(Name = "id")]
    public int Id { get; set; }

    [DataMember(Name = "name")]
    public string? Name { get; set; }

    [DataMember(Name = "surname")]
    public string? Surname { get; set; }

    [DataMember(Name = "internationalName")]
    public string? InternationalName { get; set; }

    [DataMember(Name = "internationalSurname")]
    public string? InternationalSurname { get; set; }

    /// <summary>
    /// ExternalId is an int while DwhExternalId is a string, so the two identifiers cannot be
    /// compared directly.
    /// </summary>
    [DataMember(Name = "externalId")]
    public int ExternalId { get; set; }

    [DataMember(Name = "dwhExternalId")]
    public string? DwhExternalId { get; set; }

    [DataMember(Name = "officialType")]
    public OfficialTypeDto OfficialType { get; set; }

    [DataMember(Name = "shirtNumber")]
    public string? ShirtNumber { get; set; }

    [DataMember(Name = "tvName")]
    public string? TvName { get; set; }

    [DataMember(Name = "nickname")]
    public string? Nickname { get; set; }

    [DataMember(Name = "nationalityCodeIoc")]
    public string? NationalityCodeIoc { get; set; }

    [DataMember(Name = "namePronunciation")]
    public string? NamePronunciation { get; set; }

    [DataMember(Name = "nationalityCode")]
    public string? NationalityCode { get; set; }

    /// <summary>
    /// NationalityCode and Country have no constructor parameters, so they stay null after either
    /// constructor unless they are set afterwards.
    /// </summary>
    [DataMember(Name = "country")]
    public string? Country { get; set; }

    [DataMember(Name = "isDeleted")]
    public bool IsDeleted { get; set; }

    public OfficialInfoDto()
    {
    }

    /// <summary>
    /// Each argument is copied as given, with no null replacement; because id and externalId are
    /// both ints and runs of string parameters sit next to each other, swapped positional arguments
    /// still compile.
    /// </summary>
    public OfficialInfoDto(
        int id,
        string? name,
        string? surname,
        string? internationalName,
        string? internationalSurname,
        int externalId,
        string? dwhExternalId,
        OfficialTypeDto officialType,
        string? shirtNumber,
        string? tvName,
        string? nickname,
        string? nationalityCodeIoc,
        string? namePronunciation,
        bool isDeleted)
    {
        Id = id;
        Name = name;
        Surname = surname;
        InternationalName = internationalName;
        InternationalSurname = internationalSurname;
        ExternalId = externalId;
        DwhExternalId = dwhExternalId;
        OfficialType = officialType;
        ShirtNumber = shirtNumber;
        TvName = tvName;
        Nickname = nickname;
        NationalityCodeIoc = nationalityCodeIoc;
        NamePronunciation = namePronunciation;
        IsDeleted = isDeleted;
    }
}
