/*
 * Serializable view of a team member, built from a setup DTO. Equals compares against a DTO over
 * the same eight fields that Update copies, so Equals(dto) returns true right after Update(dto).
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

[DataContract]
public sealed class TeamMemberViewModel : PersonViewModelBase, IEquatable<TeamMemberInfoDtoV2>
{
    [DataMember(IsRequired = false, Name = "type")]
    public TeamMemberTypeDto Type { get; set; }

    [DataMember(IsRequired = false, Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [DataMember(IsRequired = false, Name = "country")]
    public string Country { get; set; }

    [DataMember(IsRequired = false, Name = "license")]
    public string License { get; set; }

    [DataMember(IsRequired = false, Name = "tvName")]
    public string TvName { get; set; }

    [DataMember(IsRequired = false, Name = "nickName")]
    public string Nickname { get; set; }

    [DataMember(IsRequired = true, Name = "isActive")]
    public bool IsActive { get; set; }

    [DataMember(IsRequired = true, Name = "disqualified")]
    public bool Disqualified { get; set; }

    /// <summary>
    /// Starts as an empty array, not null, so a member whose fouls are never set serializes an
    /// empty list.
    /// </summary>
    [DataMember(IsRequired = true, Name = "fouls")]
    public FoulNotationViewModel[] Fouls { get; set; } = Array.Empty<FoulNotationViewModel>();

    [DataMember(Name = "role")]
    public override PersonRole Role => PersonRole.TeamMember;

    public TeamMemberViewModel(TeamIdDto teamId, TeamMemberInfoDtoV2 teamMemberDto)
    {
        Id = teamMemberDto.Id.LiveStatsId;

        TeamId = teamId;
        Name = teamMemberDto.Name;
        Surname = teamMemberDto.Surname;
        InternationalName = teamMemberDto.InternationalName;
        InternationalSurname = teamMemberDto.InternationalSurname;
        Country = teamMemberDto.Country;

        // Active is the inverse of the DTO's deleted flag.
        IsActive = !teamMemberDto.IsDeleted;
        // TvName and IsActive are set only here; Update leaves them as they were.
        TvName = teamMemberDto.TvName;
        Nickname = teamMemberDto.Nickname;
        Type = teamMemberDto.Type;
        License = teamMemberDto.License;
    }

    /// <summary>
    /// Overwrites names, nickname, country, type and license; Id, TeamId, Disqualified and Fouls
    /// are untouched.
    /// </summary>
    public void Update(TeamMemberInfoDtoV2 other)
    {
        Name = other.Name;
        Surname = other.Surname;
        InternationalName = other.InternationalName;
        InternationalSurname = other.InternationalSurname;
        Nickname = other.Nickname;
        Country = other.Country;
        Type = other.Type;
        License = other.License;
    }

    public bool Equals(TeamMemberInfoDtoV2 other)
    {
        // A null DTO is never equal.
        if (other is null)
        {
            return false;
        }

        // String fields use ordinal ==, so differences in case or whitespace count as changes, and
        // two nulls match.
        return Type == other.Type &&
               Country == other.Country &&
               Name == other.Name &&
               Surname == other.Surname &&
               InternationalName == other.InternationalName &&
               InternationalSurname == other.InternationalSurname &&
               Nickname == other.Nickname &&
               License == other.License;
    }
}
