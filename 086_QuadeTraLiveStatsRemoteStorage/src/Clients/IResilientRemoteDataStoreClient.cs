/*
 * Declares the asynchronous operations a caller runs against the remote data store: reading,
 * creating, deleting and archiving fixtures, appending and reading events, locking and unlocking,
 * finalizing a game, and saving or reading fixture data, metadata and files. Every operation takes
 * a V1 request contract, an optional correlation id and a cancellation token. The read operations
 * return a V1 response contract. Connection changes are reported through an event, not through
 * return values.
 */
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;

namespace QuadeTra.LiveStats.RemoteStorage.Clients;

public interface IResilientRemoteDataStoreClient
{
	/// <summary>
	/// Connection changes reach subscribers only through this event, since no operation below
	/// returns a connection state.
	/// </summary>
	event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

	Task<GetFixtureResponse> GetFixture(GetFixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	Task CreateFixture(CreateFixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	Task DeleteFixture(FixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	Task ArchiveFixture(FixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	/// <summary>
	/// AppendEvents is the only write operation that returns a response contract. The other writes
	/// complete as a plain Task.
	/// </summary>
	Task<AppendEventsResponse> AppendEvents(AppendEventsRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	Task Lock(LockRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	/// <summary>
	/// Unlock takes a LockedFixtureRequest, while Lock takes a different LockRequest type.
	/// </summary>
	Task Unlock(LockedFixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	Task FinalizeGame(FinalizeGameRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	Task UpdateFixtureMetadata(UpdateFixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	Task SaveFixtureData(SaveFixtureDataRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	Task<GetFixtureDataResponse> GetFixtureData(FixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	Task<GetFixtureFilesResponse> GetFixtureFiles(FixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	Task SaveFixtureFile(SaveFixtureFileRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	Task DeleteFixtureFile(DeleteFixtureFileRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	Task<GetEventsResponse> GetEvents(FixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

	/// <summary>
	/// GetEventsBatch returns the same GetEventsResponse as GetEvents, but takes its own batch
	/// request instead of a FixtureRequest.
	/// </summary>
	Task<GetEventsResponse> GetEventsBatch(GetEventsBatchRequest request, string? correlationId = null, CancellationToken cancellationToken = default);
}
