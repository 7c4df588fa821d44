using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    /// <summary>
    /// An action that can name any team member, staff included.
    /// </summary>
    internal interface IContainsTeamMember
    {
        bool ContainsTeamMember(TeamId teamId, int teamMemberId);
    }
}
