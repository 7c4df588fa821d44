/*
 * Event data for a turnover player request, carrying the turnover team and SteaTeam. It derives
 * directly from EventArgs, not MatchChangedEventArgs, so it keeps its own correlation and fixture
 * ids.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications
{
    public class TurnoverPlayerRequestEventArgs: EventArgs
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
