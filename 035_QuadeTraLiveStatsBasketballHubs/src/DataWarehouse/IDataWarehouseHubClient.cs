/*
 * Client callbacks that the broadcaster invokes for live-stream connection status changes and for
 * per-fixture publish progress.
 */
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Hubs.DataWarehouse
{
    public interface IDataWarehouseHubClient
    {
        Task OnLiveStreamPublisherConnectionStatusChanged(LiveStreamConnectionViewModel connectionViewModel);
        Task OnLiveStreamPublishProgressChanged(FixtureLiveStreamProgressViewModel fixtureLiveStreamProgressViewModel);
    }
}
