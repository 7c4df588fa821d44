using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.GameLifecycle.Models.Arguments;

namespace QuadeTra.LiveStats.GameLifecycle;

/// <summary>
/// A set of methods related to game lifecycle
/// </summary>
public interface IGameLifecycleTracker
{
    /// <summary>
    /// Checks if a game is deletable
    /// </summary>
    Task<GameDeleteResult> CheckIsGameDeletableAsync(GameLifecycleContext context, CancellationToken cancellationToken);

    /// <summary>
    /// The event to broadcast game deleted for the indicated game id
    /// </summary>
    event EventHandler<GameEventArgs> GameDeleted;
}
