/*
 * Runs a game takeover for a stream: takeover must be enabled in settings, and then the stream key
 * is authenticated, the stream is resolved to a fixture id, and the fixture is handed to the
 * takeover service. These steps run in that order, and each one awaits the previous, so a failure
 * stops the rest. When all three succeed, GameTakenOver is raised with the fixture id and the
 * caller's correlation id. Failures inside the sequence are logged against the stream key and
 * rethrown unchanged. Subscriber errors are logged and do not fail the takeover.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Api.Models;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.GameLifecycle.Models.Arguments;
using QuadeTra.LiveStats.GameLifecycle.Remote.Exceptions;
using QuadeTra.LiveStats.GameLifecycle.Remote.Settings;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.GameLifecycle.Remote;

public sealed class GameLifecycleRemoteManager : IGameLifecycleRemoteManager
{
    private readonly ILogger<GameLifecycleRemoteManager> _logger;
    private readonly IOptions<GameLifecycleRemoteManagerSettings> _options;
    private readonly IAuthenticationService _authenticationService;
    private readonly IPrematchProvider _prematchProvider;
    private readonly IGameTakeoverService _gameTakeoverService;

    public event EventHandler<GameEventArgs>? GameTakenOver;

    public GameLifecycleRemoteManager(
        ILogger<GameLifecycleRemoteManager> logger,
        IOptions<GameLifecycleRemoteManagerSettings> options,
        IAuthenticationService authenticationService,
        IPrematchProvider prematchProvider,
        IGameTakeoverService gameTakeoverService)
    {
        _logger = logger;
        _options = options;
        _authenticationService = authenticationService;
        _prematchProvider = prematchProvider;
        _gameTakeoverService = gameTakeoverService;
    }

    public async Task TakeOverGameAsync(GameLifecycleStreamContext context, CancellationToken cancellationToken)
    {
        // This check sits outside the try, so a disabled takeover throws without being logged
        // here.
        if (!_options.Value.IsGameTakeoverEnabled)
        {
            throw new GameTakeOverNotAvailableException();
        }

        try
        {
            // Authenticate stream key
            await _authenticationService.Authenticate(context.StreamKey, context.CorrelationId, cancellationToken);

            // Get fixture Id for stream key or external feed
            string fixtureId = await _prematchProvider.GetFixtureIdAsync(new PrematchContext()
            {
                StreamKey = context.StreamKey,
                CorrelationId = context.CorrelationId,
                ExternalFeed = context.ExternalFeed,
            }, cancellationToken);

            // Take over the game
            await _gameTakeoverService.TakeOverGameAsync(fixtureId, context.StreamKey, context.CorrelationId, cancellationToken);

            // Reached only when the takeover service returned without throwing, so listeners are
            // never told about a refused takeover.
            RaiseGameTakenOver(fixtureId, context.CorrelationId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "[{streamKey}] Error while taking over the game.", context.StreamKey);
            // A bare throw keeps the original exception type and stack, so callers can still catch
            // the specific GameTakeOverException subtypes.
            throw;
        }
    }
    
    private void RaiseGameTakenOver(string fixtureId, Guid correlationId)
    {
        try
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot make the invoke hit null.
            var handler = GameTakenOver;
            if (handler == null)
            {
                return;
            }

            handler.Invoke(this, new GameEventArgs { FixtureId = fixtureId, CorrelationId = correlationId });
        }
        catch (Exception ex)
        {
            // The exception is swallowed after logging, so a throwing subscriber does not make the
            // completed takeover look failed.
            _logger.LogError(ex, "[{fixtureId}] Error handling {eventName}", fixtureId, nameof(GameTakenOver));
        }
    }
}
