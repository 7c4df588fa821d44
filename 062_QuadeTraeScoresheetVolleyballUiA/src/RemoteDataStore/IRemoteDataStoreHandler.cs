/*
 * Asynchronous access to a game's remote status by fixture id. Each call is tagged with a
 * correlation Guid and takes an optional cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore.Models;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore;

public interface IRemoteDataStoreHandler
{
    Task<RemoteGameStatus> GetRemoteGameStatus(
        string fixtureId,
        Guid correlationId,
        CancellationToken cancellationToken = default
    );

    /// <summary>
    /// Returns a plain Task, so success shows only as completion, with no result value.
    /// </summary>
    Task TakeGameControl(
        string fixtureId,
        Guid correlationId,
        CancellationToken cancellationToken = default
    );
}
