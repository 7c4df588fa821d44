/*
 * Builds a game's open status from local storage and, when asked, adds the remote data store's
 * lock status. The local-only overloads find the game by stream key or by fixture id, and they
 * always report an empty remote status with takeover off. CheckGameOpenStatusAsync starts from the
 * fixture-id lookup and replaces the remote part only when the tracker call succeeds.
 */
using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.GameLifecycle.Services.Settings;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.LocalGames.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.GameLifecycle.Services;

public sealed class GameLifecycleStatusService
(
    ILogger<GameLifecycleDeleteService> logger,
    IOptions<GameStatusSettings> options,
    IGameLifecycleRemoteDataStoreTracker gameLifecycleRemoteDataStoreTracker,
    ILocalGameRepository localGameRepository
) : IGameLifecycleStatusService
{
    public GameOpenStatusResult CheckLocalGameOpenStatus
    (
        GameLifecycleStreamContext context,
        CancellationToken cancellationToken
    )
    {
        // Stream keys match case-insensitively; the fixture id comes from the found game, or is an
        // empty string when no game is found.
        LocalGame localGame = localGameRepository.Get
        (
            g => string.Equals(g.StreamKey, context.StreamKey, StringComparison.InvariantCultureIgnoreCase)
        );

        GameStatusResult localStatus = new()
        {
            Exists = localGame.IsEmpty() is false,
            IsFinalized = localGame.IsFinalized(),
            LastUpdatedTimeUtc = localGame?.LastUpdatedAtUtc
        };

        return new()
        {
            FixtureId = localGame?.FixtureId ?? string.Empty,
            LocalStatus = localStatus,
            RemoteStatus = GameStatusResult.Empty,
            IsGameTakeoverAvailable = false
        };
    }

    public GameOpenStatusResult CheckLocalGameOpenStatus
    (
        GameLifecycleContext context,
        CancellationToken cancellationToken
    )
    {
        LocalGame localGame = localGameRepository.Get(context.FixtureId);

        GameStatusResult localStatus = new()
        {
            Exists = localGame.IsEmpty() is false,
            IsFinalized = localGame.IsFinalized(),
            LastUpdatedTimeUtc = localGame?.LastUpdatedAtUtc
        };

        return new()
        {
            FixtureId = context.FixtureId,
            LocalStatus = localStatus,
            RemoteStatus = GameStatusResult.Empty,
            IsGameTakeoverAvailable = false
        };
    }

    public async Task<GameOpenStatusResult> CheckGameOpenStatusAsync
    (
        GameLifecycleContext context,
        CancellationToken cancellationToken
    )
    {
        GameOpenStatusResult result = CheckLocalGameOpenStatus(context, cancellationToken);

        try
        {
            GameLockStatusResult remoteStatus = await gameLifecycleRemoteDataStoreTracker
                .CheckGameStatusAsync(context, cancellationToken);

            // Takeover needs the setting on and a remote game that exists, is not finalized and is
            // locked by another machine. For example, Exists true, Locked true, IsFinalized false
            // and LockedByThisMachine false gives true, while the same lock held by this machine
            // gives false.
            bool isGameTakeoverAvailable = options.Value.IsGameTakeoverEnabled
                                           && remoteStatus is { Exists: true, IsFinalized: false, Locked: true }
                                           && remoteStatus.LockedByThisMachine is false;

            return result with { RemoteStatus = remoteStatus, IsGameTakeoverAvailable = isGameTakeoverAvailable };
        }
        catch (Exception exception)
        {
            // On failure the local-only result is returned unchanged, so the remote status stays
            // empty and takeover stays unavailable.
            logger.LogError
            (
                exception,
                "[{fixtureId}] Error while checking remote data store status.",
                context.FixtureId
            );

            return result;
        }
    }
}
