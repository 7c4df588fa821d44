/*
 * Asynchronous contract for the remote data store. Each of its seven operations takes a request
 * object and a CancellationToken and returns a Task. Only GetFixture and AppendEvents yield a
 * response object, and the others signal completion alone. Callers can cancel any pending call
 * through the token.
 */
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Response;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    public interface IResilientRemoteDataStoreClient
    {
        Task<GetFixtureResponse> GetFixture(GetFixtureRequest request, CancellationToken token);

        Task CreateFixture(CreateFixtureRequest request, CancellationToken token);

        Task<AppendEventsResponse> AppendEvents(AppendEventsRequest request, CancellationToken token);

        Task Lock(LockRequest request, CancellationToken token);

        Task FinalizeGame(FinalizeGameRequest request, CancellationToken token);

        Task UpdateFixtureMetadata(UpdateFixtureRequest request, CancellationToken token);

        Task SaveFixtureData(SaveFixtureDataRequest request, CancellationToken token);

    }
}
