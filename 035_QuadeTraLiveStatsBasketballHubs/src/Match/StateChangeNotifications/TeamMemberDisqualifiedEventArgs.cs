/*
 * Event data for a disqualified team member: the base class holds the correlation and fixture ids,
 * and TeamMember is fixed at construction.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications
{
    public sealed class TeamMemberDisqualifiedEventArgs : MatchChangedEventArgs
    {
        public TeamMemberViewModel TeamMember { get; }

        public TeamMemberDisqualifiedEventArgs(System.Guid correlationId, string fixtureId, TeamMemberViewModel teamMember): base(correlationId,fixtureId)
        {
            TeamMember = teamMember;
        }
    }
}
