/*
 * Contract for reading, updating per fixture, and closing scoreboard pages, gated by a flag saying
 * whether they can be shown.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Scoreboard
{
    public interface IScoreboardController
    {
        bool CanShowScoreboard { get; }
        ScoreboardPage[] GetScoreboards();
        void UpdateScoreboards(string fixtureId, ScoreboardPage[] scoreboardPages);
        void CloseScoreboards();
    }
}
