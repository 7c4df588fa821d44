/*
 * Answers every remote status check at once, without contacting any store, with a game that does
 * not exist, is not finalized and holds no lock.
 */
using QuadeTra.LiveStats.GameLifecycle.Models;

namespace QuadeTra.LiveStats.GameLifecycle.Services;

public sealed class DisabledRemoteDataStoreTracker : IGameLifecycleRemoteDataStoreTracker
{
    public Task<GameLockStatusResult> CheckGameStatusAsync
    (
        GameLifecycleContext context,
        CancellationToken cancellationToken
    )
    {
        return Task.FromResult<GameLockStatusResult>
        (
            new()
            {
                Exists = false,
                IsFinalized = false,
                LastUpdatedTimeUtc = default,
                Locked = false,
                LockedByThisMachine = false,
            }
        );
    }
}
