/*
 * Declares the single callback that pushes a fixture's remote store publish progress to clients.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.Hubs.RemoteStorage;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.RemoteDataStore
{
	public interface IRemoteDataStoreHubClient
	{
		Task OnRemoteStoreStatusChanged(RemoteStoreProgress remoteStoreProgress);
	}
}
