/*
 * Event data naming a team and the members that changed. The array reference is stored as given,
 * so later changes to that array show through UpdatedMembers.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications
{
    public sealed class TeamMembersUpdatedEventArgs : MatchChangedEventArgs
    {
        public TeamIdDto Team { get; }
        public TeamMemberViewModel[] UpdatedMembers { get; }

        public TeamMembersUpdatedEventArgs(System.Guid correlationId, string fixtureId, TeamIdDto team,
            TeamMemberViewModel[] updatedMembers) : base(correlationId, fixtureId)
        {
            Team = team;
            UpdatedMembers = updatedMembers;
        }
    }
}
