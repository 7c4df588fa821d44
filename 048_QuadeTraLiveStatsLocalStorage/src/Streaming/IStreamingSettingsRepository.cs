/*
 * Contract to fetch, store and delete a fixture's streaming settings by fixture id.
 */
namespace QuadeTra.LiveStats.LocalStorage.Streaming
{
    public interface IStreamingSettingsRepository
    {
        StreamingSettings Get(string fixtureId);
        void Store(StreamingSettings streamingSettings);
        void Delete(string fixtureId);
    }
}
