/*
 * Coordinates game deletion and open-status checks for derived lifecycle managers, which supply
 * how to detect and close an open game. The deletability and open-status checks authenticate first
 * and revoke fixture tokens in a finally block, so tokens are revoked however those calls end.
 * DeleteGameAsync closes an open game, clears its stored data through the delete service, then
 * raises GameDeleted. Open-status checks resolve the fixture from a stream key through the
 * prematch provider, and fall back to a local-only status when any step fails.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Api.Models;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.GameLifecycle.Exceptions;
using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.GameLifecycle.Models.Arguments;
using QuadeTra.LiveStats.GameLifecycle.Services.Settings;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.LocalGames.Extensions;
using QuadeTra.LiveStats.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.GameLifecycle.Services;

public abstract class GameLifecycleGeneralManager
(
    ILogger<GameLifecycleGeneralManager> logger,
    IOptions<GameLifecycleManagerSettings> options,
    IGameLifecycleDeleteService gameLifecycleDeleteService,
    IGameLifecycleStatusService gameLifecycleStatusService,
    IAuthenticationService authenticationService,
    ILocalGameRepository localGameRepository,
    IPrematchProvider prematchProvider
) : IGameLifecycleGeneralManager, IGameLifecycleTracker
{
    /// <summary>
    /// Constructor dependencies are exposed as protected fields so derived managers can use the
    /// same services.
    /// </summary>
    protected readonly ILogger<GameLifecycleGeneralManager> Logger = logger;
    protected readonly IOptions<GameLifecycleManagerSettings> Options = options;
    protected readonly IGameLifecycleDeleteService GameLifecycleDeleteService = gameLifecycleDeleteService;
    protected readonly IGameLifecycleStatusService GameLifecycleStatusService = gameLifecycleStatusService;
    protected readonly IAuthenticationService AuthenticationService = authenticationService;
    protected readonly ILocalGameRepository LocalGameRepository = localGameRepository;
    protected readonly IPrematchProvider PrematchProvider = prematchProvider;

    public async Task<GameDeleteResult> CheckIsGameDeletableAsync
    (
        GameLifecycleContext context,
        CancellationToken cancellationToken
    )
    {
        try
        {
            // This flag is separate from the delete service's own IsRestricted setting; when it is
            // false, no lookup or authentication happens.
            if (Options.Value.IsGameDeleteRestricted is false)
            {
                return GameDeleteResult.Delete;
            }

            LocalGame localGame = LocalGameRepository.Get(context.FixtureId);

            // The delete service treats an empty local game as deletable, but a restricted check
            // here throws GameLifecycleException for it; the exception reaches the caller after
            // the finally block revokes tokens.
            if (localGame.IsEmpty())
            {
                throw new GameLifecycleException("Local game was not found.");
            }

            // Only remote games are authenticated, using the game's stored stream key; other kinds
            // go to the delete check without authenticating.
            if (localGame.IsRemoteKind())
            {
                await AuthenticationService.Authenticate
                (
                    localGame.StreamKey,
                    context.CorrelationId,
                    cancellationToken
                );
            }

            return await GameLifecycleDeleteService.CheckIsGameDeletableAsync
            (
                context,
                cancellationToken
            );
        }
        finally
        {
            AuthenticationService.RevokeFixtureTokens();
        }
    }

    /// <summary>
    /// Deletability is not checked here, so any restriction has to be applied by whoever calls
    /// this.
    /// </summary>
    public virtual async Task DeleteGameAsync
    (
        GameLifecycleContext context,
        CancellationToken cancellationToken
    )
    {
        if (await IsGameOpenedAsync(context, cancellationToken))
        {
            await CloseGameAsync(context, cancellationToken);
        }

        GameLifecycleDeleteService.Delete(context);

        Logger.LogInformation("[{fixtureId}] Game was deleted.", context.FixtureId);

        RaiseGameDeleted(context);
    }

    public async Task<GameOpenStatusResult> CheckGameOpenStatusAsync
    (
        GameLifecycleStreamContext context,
        CancellationToken cancellationToken
    )
    {
        try
        {
            // Authentication comes before the fixture lookup, and a failure in authentication, the
            // lookup or the remote status check leads to the catch block.
            await AuthenticationService.Authenticate(context.StreamKey, context.CorrelationId, cancellationToken);

            string fixtureId = await PrematchProvider.GetFixtureIdAsync
            (
                new()
                {
                    StreamKey = context.StreamKey,
                    CorrelationId = context.CorrelationId,
                    ExternalFeed = context.ExternalFeed
                },
                cancellationToken
            );

            return await GameLifecycleStatusService.CheckGameOpenStatusAsync
            (
                new()
                {
                    FixtureId = fixtureId,
                    CorrelationId = context.CorrelationId,
                },
                cancellationToken
            );
        }
        catch (Exception exception)
        {
            Logger.LogError
            (
                exception,
                "[{streamKey}] Error while checking status for game open.",
                context.StreamKey
            );

            // The fallback looks up the local game by stream key, so it still works when no
            // fixture id was resolved; its remote status is empty and takeover is off.
            return GameLifecycleStatusService.CheckLocalGameOpenStatus(context, cancellationToken);
        }
        finally
        {
            AuthenticationService.RevokeFixtureTokens();
        }
    }

    /// <summary>
    /// Derived managers decide what counts as an open game; DeleteGameAsync relies on this to skip
    /// closing a game that is not open.
    /// </summary>
    protected abstract Task<bool> IsGameOpenedAsync(GameLifecycleContext context, CancellationToken cancellationToken);

    public abstract Task CloseGameAsync(GameLifecycleContext context, CancellationToken cancellationToken);

    /// <summary>
    /// Exceptions thrown by GameDeleted handlers are logged and swallowed, so a failing subscriber
    /// cannot make a completed deletion look failed.
    /// </summary>
    private void RaiseGameDeleted(GameLifecycleContext context)
    {
        try
        {
            GameDeleted?.Invoke
            (
                this,
                new GameEventArgs { CorrelationId = context.CorrelationId, FixtureId = context.FixtureId }
            );
        }
        catch (Exception exception)
        {
            Logger.LogError
            (
                exception,
                "[{fixtureId}] Error handling {eventName}",
                context.FixtureId,
                nameof(IGameLifecycleGeneralManager.GameDeleted)
            );
        }
    }

    public event EventHandler<GameEventArgs>? GameDeleted;
}
