using System;
using QuadeTra.LiveStats.Basketball.Hubs.Scoreboard;

namespace QuadeTra.LiveStats.Basketball.Server
{
    /// <summary>
    /// No-op scoreboard. It reports that scoreboards can't be shown, returns an empty array rather
    /// than null, and ignores updates and close requests.
    /// </summary>
    public class EmptyScoreboardController : IScoreboardController
    {
        public bool CanShowScoreboard => false;

        public ScoreboardPage[] GetScoreboards()
        {
            return Array.Empty<ScoreboardPage>();
        }

        public void UpdateScoreboards(string fixtureId, ScoreboardPage[] scoreboardPages)
        {
        }

        public void CloseScoreboards()
        {
        }
    }
}
