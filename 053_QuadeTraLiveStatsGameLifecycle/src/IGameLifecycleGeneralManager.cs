using QuadeTra.LiveStats.GameLifecycle.Exceptions;
using QuadeTra.LiveStats.GameLifecycle.Models;

namespace QuadeTra.LiveStats.GameLifecycle;

/// <summary>
/// A set of methods related to game lifecycle
/// </summary>
public interface IGameLifecycleGeneralManager : IGameLifecycleTracker
{
    /// <summary>
    /// Update the current game record as finalized.
    /// </summary>
    /// <exception cref="GameActionException">
    /// Thrown when there is no current game.
    /// </exception>
    /// <exception cref="DataStoreCommunicationException">
    /// Thrown when there was a network or communication error with the remote data store.
    /// </exception>
    Task CloseGameAsync(GameLifecycleContext context, CancellationToken cancellationToken);

    /// <summary>
    /// Delete the last game in locked state
    /// </summary>
    /// <returns>
    /// A task representing the asynchronous operation
    /// </returns>
    /// <exception cref="GameLifecycleException"></exception>
    Task DeleteGameAsync(GameLifecycleContext context, CancellationToken cancellationToken);

    /// <summary>
    /// Determine the game status for the game indicated in the provided GameRegistrationData
    ///  and discovers is there any details specific for the game currently sitting in the front.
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
    Task<GameOpenStatusResult> CheckGameOpenStatusAsync(GameLifecycleStreamContext context, CancellationToken cancellationToken);
}
