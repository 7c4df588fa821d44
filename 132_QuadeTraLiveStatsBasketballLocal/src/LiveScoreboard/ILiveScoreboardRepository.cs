/*
 * Declares per-fixture scoreboard settings access, plus the scoreboard kinds those settings can
 * select.
 */
namespace QuadeTra.LiveStats.Basketball.LocalStorage.LiveScoreboard
{
    public interface ILiveScoreboardRepository
    {
        LiveScoreboardSettings Get(string fixtureId);

        /// <summary>
        /// Store takes no separate key, so the fixture comes from settings.FixtureId.
        /// </summary>
        void Store(LiveScoreboardSettings settings);
    }

    public enum ScoreboardType
    {
        Manual = 0,
        ScoreLink = 1,
        Cloud = 2
    }
}
