/*
 * Removes a foul from a team member. It has the same shape as the award event: team, member id,
 * member type and foul id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;

[DataContract]
public sealed class TeamMemberFoulRemovedEventDto : GameActionEventDto
{
    public TeamMemberFoulRemovedEventDto()
    {
    }

    /// <summary>
    /// The parameters match the award event one for one, so a removal can be built from the values
    /// of the award it reverses.
    /// </summary>
    public TeamMemberFoulRemovedEventDto(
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
