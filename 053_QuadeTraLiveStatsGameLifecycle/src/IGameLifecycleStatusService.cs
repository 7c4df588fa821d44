using QuadeTra.LiveStats.GameLifecycle.Models;

namespace QuadeTra.LiveStats.GameLifecycle;

/// <summary>
/// A set of methods related to game open status
/// </summary>
public interface IGameLifecycleStatusService
{
    /// <summary>
    /// Determine the game status for the indicated entity id.
    /// </summary>
    /// <exception cref="GameLifecycleException">
    /// Thrown when there was invalid operation for lifecycle  with the remote data store.
    /// </exception>
    GameOpenStatusResult CheckLocalGameOpenStatus(GameLifecycleStreamContext context, CancellationToken cancellationToken);

    /// <summary>
    /// Determine the game status for the indicated entity id.
    /// </summary>
    /// <exception cref="GameLifecycleException">
    /// Thrown when there was invalid operation for lifecycle  with the remote data store.
    /// </exception>
    GameOpenStatusResult CheckLocalGameOpenStatus(GameLifecycleContext context, CancellationToken cancellationToken);

    /// <summary>
    /// Determine the game status for the indicated entity id.
    /// </summary>
    /// <returns>
    /// A task representing the asynchronous operation
    /// </returns>
    /// <exception cref="GameLifecycleException"></exception>
    Task<GameOpenStatusResult> CheckGameOpenStatusAsync(GameLifecycleContext context, CancellationToken cancellationToken);
}
