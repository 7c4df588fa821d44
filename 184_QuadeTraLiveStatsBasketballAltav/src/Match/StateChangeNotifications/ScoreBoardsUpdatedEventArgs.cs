/*
 * Notification carrying both teams' scoreboards at once, so a listener gets team 1 and team 2 in
 * one update along with the correlation and fixture ids.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class ScoreBoardsUpdatedEventArgs : MatchChangedEventArgs
    {
        public TeamScoreboardViewModel Team1Scoreboard { get; }
        public TeamScoreboardViewModel Team2Scoreboard { get; }

        public ScoreBoardsUpdatedEventArgs(Guid correlationId, string fixtureId, TeamScoreboardViewModel team1Scoreboard,
            TeamScoreboardViewModel team2Scoreboard)
            : base(correlationId, fixtureId)
        {
            Team1Scoreboard = team1Scoreboard;
            Team2Scoreboard = team2Scoreboard;
        }
    }
}
