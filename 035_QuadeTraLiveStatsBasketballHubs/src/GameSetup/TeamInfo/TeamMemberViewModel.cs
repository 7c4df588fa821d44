/*
 * Describes one non-player team member as a data contract: an optional member type, licence,
 * country, several name forms, an active flag and ids. Every member except IsActive carries a
 * Comparable attribute with a DisplayKey. The name, surname and their international forms are
 * marked required. IsEmpty decides whether the record holds any content by checking only the ids,
 * name, surname and country.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;

[DataContract]
public class TeamMemberViewModel : ComparableDetails, IPersonViewModel
{
    /// <summary>
    /// Nullable, so a member with no type deserializes as null rather than the enum's first value.
    /// </summary>
    [DataMember(IsRequired = false, Name = JsonKeys.Type)]
    [Comparable(Key = DisplayKey.TeamMemberType)]
    public TeamMemberTypeDto? Type { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.License)]
    [Comparable(Key = DisplayKey.TeamMemberLicense)]
    public string License { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.Country)]
    [Comparable(Key = DisplayKey.TeamMemberCountry)]
    public string Country { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.Name)]
    [Comparable(Key = DisplayKey.TeamMemberName)]
    public string Name { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.Surname)]
    [Comparable(Key = DisplayKey.TeamMemberSurname)]
    public string Surname { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.InternationalName)]
    [Comparable(Key = DisplayKey.TeamMemberInternationalName)]
    public string InternationalName { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.InternationalSurname)]
    [Comparable(Key = DisplayKey.TeamMemberInternationalSurname)]
    public string InternationalSurname { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.TvName)]
    [Comparable(Key = DisplayKey.TeamMemberTvName)]
    public string TvName { get; set; }

    /// <summary>
    /// Uses a literal "nickName" key instead of a JsonKeys constant.
    /// </summary>
    [DataMember(IsRequired = false, Name = "nickName")]
    [Comparable(Key = DisplayKey.TeamMemberNickname)]
    public string Nickname { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.NamePronunciation)]
    [Comparable(Key = DisplayKey.TeamMemberNamePronunciation)]
    public string NamePronunciation { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.IsActive)]
    public bool IsActive { get; set; } = false;

    /// <summary>
    /// Starts as an empty IdViewModel when the constructor runs; IsEmpty reads it directly and
    /// throws NullReferenceException if it is set to null.
    /// </summary>
    [DataMember(IsRequired = false, Name = JsonKeys.Id)]
    [Comparable(Key = DisplayKey.TeamMemberId)]
    public IdViewModel Id { get; set; } = new IdViewModel();

    /// <summary>
    /// Checks only Id, Name, Surname and Country. A member with a Type, License or TvName set and
    /// IsActive true, but none of those four, still counts as empty.
    /// </summary>
    public bool IsEmpty() => Id.IsEmpty() && string.IsNullOrEmpty(Name) && string.IsNullOrEmpty(Surname) && string.IsNullOrEmpty(Country);
}
