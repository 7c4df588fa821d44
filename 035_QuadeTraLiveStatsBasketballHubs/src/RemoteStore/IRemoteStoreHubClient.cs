/*
 * Client callback invoked with the new remote storage status.
 */
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Hubs.RemoteStore
{
    public interface IRemoteStoreHubClient
    {
        Task OnRemoteStoreStatusChanged(RemoteStorageStatusViewModel remoteStorageStatusViewModel);
    }
}
