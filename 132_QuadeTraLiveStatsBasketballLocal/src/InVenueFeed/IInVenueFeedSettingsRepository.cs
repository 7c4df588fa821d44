/*
 * Declares per-fixture get, store and remove of in-venue feed on/off state and port.
 */
namespace QuadeTra.LiveStats.Basketball.LocalStorage.InVenueFeed
{
    public interface IInVenueFeedSettingsRepository
    {
        FixtureInVenueFeedSettings GetInVenueFeedSettings(string fixtureId);

        void StoreInVenueFeedSettings(string fixtureId, bool isOn, int portNumber);

        void RemoveInVenueFeedSettings(string fixtureId);
    }
}
