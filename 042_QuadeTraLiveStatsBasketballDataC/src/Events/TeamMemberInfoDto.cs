/*
 * Describes one team member of a given TeamMemberTypeDto: identifiers, names in local and
 * international form, country, display details and a deletion flag, serialized under the given
 * keys and marked obsolete.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using System;
using System.Runtime.Serialization;

[Obsolete("Obsoleted on 2025-02-28")]
[DataContract]
public class TeamMemberInfoDto
{
    [DataMember(Name = "id")]
    public int Id { get; set; }

    [DataMember(Name = "type")]
    public TeamMemberTypeDto Type { get; set; }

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

    [DataMember(Name = "country")]
    public string? Country { get; set; }

    [DataMember(Name = "tvName")]
    public string? TvName { get; set; }

    [DataMember(Name = "nickname")]
    public string? Nickname { get; set; }

    [DataMember(Name = "namePronunciation")]
    public string? NamePronunciation { get; set; }

    [DataMember(Name = "isDeleted")]
    public bool IsDeleted { get; set; }

    public TeamMemberInfoDto()
    {
    }

    /// <summary>
    /// Every argument is copied unchanged, with no null replacement; id and externalId are both
    /// ints and runs of string parameters sit together, so swapped positional arguments still
    /// compile.
    /// </summary>
    public TeamMemberInfoDto(
        int id,
        TeamMemberTypeDto type,
        string? name,
        string? surname,
        string? internationalName,
        string? internationalSurname,
        int externalId,
        string? dwhExternalId,
        string? country,
        string? tvName,
        string? nickname,
        string? namePronunciation,
        bool isDeleted)
    {
        Id = id;
        Type = type;
        Name = name;
        Surname = surname;
        InternationalName = internationalName;
        InternationalSurname = internationalSurname;
        ExternalId = externalId;
        DwhExternalId = dwhExternalId;
        Country = country;
        TvName = tvName;
        Nickname = nickname;
        NamePronunciation = namePronunciation;
        IsDeleted = isDeleted;
    }
}
