using QuadeTra.LiveStats.GameLifecycle.Models;

namespace QuadeTra.LiveStats.GameLifecycle;

/// <summary>
/// A set of methods related to game lifecycle with data deletion
/// </summary>
public interface IGameLifecycleDeleteService
{
    /// <summary>
    /// Delete the last game in locked state
    /// </summary>
    /// <exception cref="GameLifecycleException"></exception>
    void Delete(GameLifecycleContext context);

    /// <summary>
    /// Determine the game is deletable or not
    /// </summary>
    /// <exception cref="GameOpenStatusException"></exception>
    /// <exception cref="DataStoreCommunicationException">
    /// Thrown when there was a network or communication error with the remote data store.
    /// </exception>
    Task<GameDeleteResult> CheckIsGameDeletableAsync(GameLifecycleContext context, CancellationToken cancellationToken);
}
