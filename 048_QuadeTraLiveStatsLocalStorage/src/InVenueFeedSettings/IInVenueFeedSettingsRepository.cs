/*
 * Contract to get, store and delete in-venue feed settings for one fixture, addressed by fixture
 * id.
 */
namespace QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;

public interface IInVenueFeedSettingsRepository
{
    InVenueFeedSettings? Get(string fixtureId);

    void Store(InVenueFeedSettings inVenueFeedSettings);

    void Delete(string fixtureId);
}
