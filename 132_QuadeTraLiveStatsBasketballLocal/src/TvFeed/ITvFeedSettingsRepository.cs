/*
 * Contract for reading, saving and deleting TV feed settings, each keyed by fixture id.
 */
namespace QuadeTra.LiveStats.Basketball.LocalStorage.TvFeed 
{
    public interface ITvFeedSettingsRepository
    {
        FixtureTvFeedSettings GetTvFeedSettings(string fixtureId);
        
        void StoreTvFeedSettings(string fixtureId, bool isOn, int portNumber);
        
        void RemoveTvFeedSettings(string fixtureId);
    }
}
