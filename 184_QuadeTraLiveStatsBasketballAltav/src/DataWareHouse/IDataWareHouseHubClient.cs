/*
 * Declares the callbacks a client receives when the live-stream publisher's connection status or
 * publishing progress changes.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.DataWareHouse
{
    public interface IDataWareHouseHubClient
    {
        void OnLiveStreamPublisherConnectionStatusChanged(LiveStreamConnectionViewModel connectionViewModel);

        void OnLiveStreamPublishProgressChanged(FixtureLiveStreamProgressViewModel fixtureLiveStreamProgressViewModel);
    }
}
