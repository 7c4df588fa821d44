/*
 * Notification that some players of one team changed, carrying the team id and the array of
 * updated player records along with the correlation and fixture ids.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class PlayersUpdatedEventArgs : MatchChangedEventArgs
    {
        public TeamIdDto Team { get; }
        public PlayerViewModel[] UpdatedPlayers { get; }

        public PlayersUpdatedEventArgs(Guid correlationId, string fixtureId, TeamIdDto team, PlayerViewModel[] updatedPlayers)
            : base(correlationId, fixtureId)
        {
            Team = team;
            UpdatedPlayers = updatedPlayers;
        }

    }
}
