using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Responses;
using System.Threading.Tasks;
using QuadeTra.LiveStats.RemoteDataStore.Client.Legacy.Exceptions;

namespace QuadeTra.LiveStats.RemoteDataStore.Client.Legacy
{
    /// <summary>
    /// Remote Data Store Client.
    /// </summary>
    public interface IRemoteDataStoreClient
    {
        /// <summary>
        /// Gets the fixture.
        /// </summary>
        /// <param name="fixtureRequest">The fixture request.</param>
        /// <returns>Response object.</returns>
        Task<GetFixtureResponse> GetFixture(GetFixtureRequest fixtureRequest);

        /// <summary>
        /// Creates a new fixture.
        /// </summary>
        /// <param name="request">The fixture creation request.</param>
        /// <exception cref="ValidationException">Request data failed validation checks.</exception>
        Task CreateFixture(CreateFixtureRequest request);

        /// <summary>
        /// Updates the existing fixture.
        /// </summary>
        /// <param name="request">The fixture update request.</param>
        /// <exception cref="NotFoundException">Fixture not found.</exception>
        /// <exception cref="ValidationException">Request data failed validation checks.</exception>
        Task UpdateFixture(UpdateFixtureRequest request);

        /// <summary>
        /// Gets the events.
        /// </summary>
        /// <param name="request">The fixture request.</param>
        /// <returns>Response object.</returns>
        Task<GetEventsResponse> GetEvents(FixtureRequest request);

        /// <summary>
        /// Gets the events in batches.
        /// </summary>
        /// <param name="request">The fixture request.</param>
        /// <returns>Response object with all events.</returns>
        Task<GetEventsResponse> GetEventsBatch(GetEventsBatchRequest request);

        /// <summary>
        /// Gets the Fixture Data.
        /// </summary>
        /// <param name="request">The fixture request.</param>
        /// <returns>Response object.</returns>
        Task<GetFixtureDataResponse> GetFixtureData(FixtureRequest request);

        /// <summary>
        /// Saves the fixture data.
        /// </summary>
        /// <param name="request">The save fixture data request.</param>
        /// <exception cref="NotFoundException">Fixture not found.</exception>
        /// <exception cref="ValidationException">Request data failed validation checks.</exception>
        Task SaveFixtureData(SaveFixtureDataRequest request);

        /// <summary>
        /// Appends the events.
        /// </summary>
        /// <param name="request">The append request.</param>
        /// <returns>Response object.</returns>
        /// <exception cref="ValidationException">Request data failed validation checks.</exception>
        Task<AppendEventsResponse> AppendEvents(AppendEventsRequest request);

        /// <summary>
        /// Locks the fixture.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <exception cref="NotFoundException">Fixture not found.</exception>
        Task Lock(LockRequest request);

        /// <summary>
        /// Unlocks the fixture.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <exception cref="ValidationException">Request data failed validation checks.</exception>
        Task Unlock(LockedFixtureRequest request);

        /// <summary>
        /// Management function to forcibly unlock a game.
        /// Can be used in situations such as the production system abandoning a game with a lock.
        /// </summary>
        /// <param name="request">The fixture request.</param>
        Task ForceUnlock(FixtureRequest request);

        /// <summary>
        /// Finalizes the game.
        /// </summary>
        /// <param name="request">The finalize request.</param>
        /// <exception cref="ValidationException">Request data failed validation checks.</exception>
        /// <exception cref="System.ArgumentException">Zero or negative event count specified in request.</exception>
        Task FinalizeGame(FinalizeGameRequest request);

        /// <summary>
        /// Gets the fixture files associated with a fixture.
        /// </summary>
        /// <param name="request">The fixture request.</param>
        /// <returns>Response object.</returns>
        Task<GetFixtureFilesResponse> GetFixtureFiles(FixtureRequest request);

        /// <summary>
        /// Saves a file for a fixture, including a new media file.
        /// If a file with the specified FileId exists, does nothing.
        /// Existing files are immutable in this API.
        /// Once a file is saved it is also locked in a similar way to Fixture Data and cannot be changed or deleted.
        /// </summary>
        /// <param name="request">The save fixture file request.</param>
        Task SaveFixtureFile(SaveFixtureFileRequest request);

        /// <summary>
        /// Deletes the fixture file.
        /// </summary>
        /// <param name="request">The request.</param>
        Task DeleteFixtureFile(DeleteFixtureFileRequest request);
    }
}
