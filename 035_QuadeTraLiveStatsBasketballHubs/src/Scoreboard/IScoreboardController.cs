/*
 * Contract for listing scoreboard pages, updating them for a fixture and closing them, with a flag
 * telling whether they can be shown.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Scoreboard
{
    public interface IScoreboardController
    {
        bool CanShowScoreboard { get; }

        ScoreboardPage[] GetScoreboards();
        void UpdateScoreboards(string fixtureId, ScoreboardPage[] scoreboardPages);
        void CloseScoreboards();
    }
}
