using QuadeTra.LiveStats.GameLifecycle.Exceptions;
using QuadeTra.LiveStats.GameLifecycle.Models;

namespace QuadeTra.LiveStats.GameLifecycle;

/// <summary>
/// Remote-store check; the returned record carries both lock flags and the base status fields, so
/// callers can tell a game locked elsewhere from one this machine already holds before deciding on
/// takeover.
/// </summary>
public interface IGameLifecycleRemoteDataStoreTracker
{
    /// <summary>
    /// Checks game status according to the returned details from remote data store
    /// </summary>
    /// <returns>
    /// A task representing the asynchronous operation
    /// </returns>
    /// <exception cref="GameLifecycleException">
    /// Thrown when there was invalid operation for lifecycle  with the remote data store.
    /// </exception>
    /// <exception cref="GameOpenStatusException">
    /// Thrown when there was communication error with the remote data store.
    /// </exception>
    /// <exception cref="DataStoreCommunicationException">
    /// Thrown when there was a network or communication error with the remote data store.
    /// </exception>
    Task<GameLockStatusResult> CheckGameStatusAsync(GameLifecycleContext context, CancellationToken cancellationToken);
}
