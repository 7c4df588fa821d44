/*
 * Awards a foul to a team member, identified by team, member id and member type, and links it to
 * the foul by its id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;

[DataContract]
public sealed class FoulAwardedToTeamMemberEventDto : GameActionEventDto
{
    public FoulAwardedToTeamMemberEventDto()
    {
    }

    /// <summary>
    /// Uses a member id with a member type instead of the person id and role used by the fight
    /// events. None of the members is marked required.
    /// </summary>
    public FoulAwardedToTeamMemberEventDto(
        string fixtureId, int gameActionId, TeamIdDto teamId, long memberId, TeamMemberTypeDto memberType, int foulId) :
        base(fixtureId, gameActionId)
    {
        TeamId = teamId;
        MemberId = memberId;
        MemberType = memberType;
        FoulId = foulId;
    }

    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [DataMember(Name = "memberId")]
    public long MemberId { get; set; }

    [DataMember(Name = "memberType")]
    public TeamMemberTypeDto MemberType { get; set; }

    [DataMember(Name = "foulId")]
    public int FoulId { get; set; }
}
