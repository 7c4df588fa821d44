/*
 * Declares the asynchronous contract for a remote data store client covering fixture records,
 * their event streams, fixture data and files, and fixture locking, archiving and game finalizing.
 * Callers build one request object per operation; queries return typed responses, while commands
 * return a bare Task that yields no result.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;

namespace QuadeTra.LiveStats.RemoteDataStore.Client.V1
{
    /// <summary>
    /// Every method takes an optional correlationId defaulting to null, so callers may omit it.
    /// </summary>
    public interface IRemoteDataStoreClient
    {
        Task<GetFixtureResponse> GetFixture(GetFixtureRequest fixtureRequest, string correlationId = null);
        Task CreateFixture(CreateFixtureRequest request, string correlationId = null);
        Task UpdateFixture(UpdateFixtureRequest request, string correlationId = null);
        Task DeleteFixture(FixtureRequest request, string correlationId = null);
        Task ArchiveFixture(FixtureRequest request, string correlationId = null);
        Task<GetEventsResponse> GetEvents(FixtureRequest request, string correlationId = null);
        Task<GetEventsResponse> GetEventsBatch(GetEventsBatchRequest request, string correlationId = null);
        Task<GetFixtureDataResponse> GetFixtureData(FixtureRequest request, string correlationId = null);
        Task SaveFixtureData(SaveFixtureDataRequest request, string correlationId = null);
        /// <summary>
        /// Check the response with the IsError extension, which treats a sequence gap or a wrong
        /// start sequence as failure.
        /// </summary>
        Task<AppendEventsResponse> AppendEvents(AppendEventsRequest request, string correlationId = null);
        Task Lock(LockRequest request, string correlationId = null);
        Task Unlock(LockedFixtureRequest request, string correlationId = null);
        /// <summary>
        /// Takes a plain FixtureRequest, unlike Unlock, which needs a LockedFixtureRequest.
        /// </summary>
        Task ForceUnlock(FixtureRequest request, string correlationId = null);
        Task FinalizeGame(FinalizeGameRequest request, string correlationId = null);
        Task<GetFixtureFilesResponse> GetFixtureFiles(FixtureRequest request, string correlationId = null);
        Task SaveFixtureFile(SaveFixtureFileRequest request, string correlationId = null);
        Task DeleteFixtureFile(DeleteFixtureFileRequest request, string correlationId = null);
    }
}
