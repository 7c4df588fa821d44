/*
 * Contract for getting, storing and removing a fixture's TV feed on/off flag and port, keyed by
 * fixture id.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.TvFeed
{
    public interface ITvFeedSettingsRepository
    {
        FixtureTvFeedSettings GetTvFeedSettings(string fixtureId);

        void StoreTvFeedSettings(string fixtureId, bool isOn, int portNumber);

        void RemoveTvFeedSettings(string fixtureId);
    }
}
