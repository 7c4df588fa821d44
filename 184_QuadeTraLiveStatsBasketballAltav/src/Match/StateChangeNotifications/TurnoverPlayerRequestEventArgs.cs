/*
 * Request to pick the player for a turnover. It names the turnover team and the team passed as
 * SteaTeam. Like the rebound request, it derives directly from EventArgs and holds its own
 * correlation and fixture ids.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class TurnoverPlayerRequestEventArgs : EventArgs
    {
        public Guid CorrelationId { get; }
        public string FixtureId { get; }
        public TeamIdDto TurnoverTeam { get; }
        public TeamIdDto SteaTeam { get; }

        public TurnoverPlayerRequestEventArgs(Guid correlationId, string fixtureId, TeamIdDto turnoverTeam, TeamIdDto steaTeam)
        {
            CorrelationId = correlationId;
            FixtureId = fixtureId;
            TurnoverTeam = turnoverTeam;
            SteaTeam = steaTeam;
        }
    }
}
