/*
 * Contract to get, store and delete live scoreboard settings for one fixture, addressed by fixture
 * id.
 */
namespace QuadeTra.LiveStats.LocalStorage.LiveScoreboard;

public interface ILiveScoreboardSettingsRepository
{
    LiveScoreboardSettings? Get(string fixtureId);

    void Store(LiveScoreboardSettings liveScoreboardSettings);

    void Delete(string fixtureId);
}
