/*
 * Authenticates with a stream key plus sport, league and application settings, and retries in the
 * background when re-authentication fails. Authenticate builds a request and returns early when
 * that request is already authenticated or the feature is disabled. Otherwise it revokes the old
 * state, stores the request on the handler and asks the handler for a token. ReAuthenticate turns
 * a StreamKeyAuthenticationException into a Polly loop that retries at RetryInterval, and Revoke
 * and Dispose stop that loop through the shared CancellationTokenSource.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Authentication.Exceptions;
using QuadeTra.LiveStats.Authentication.Settings;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Authentication.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Polly;
using Polly.Retry;

namespace QuadeTra.LiveStats.Authentication;

public sealed class StreamKeyAuthenticationService : IStreamKeyAuthenticationService,
    IAuthenticationService,
    IDisposable
{
    private readonly IOptions<StreamKeyAuthenticationSettings> _options;
    private readonly ILogger<StreamKeyAuthenticationService> _logger;
    private readonly IStreamKeyAuthenticationHandler _authenticationHandler;
    private CancellationTokenSource? _cts;

    public StreamKeyAuthenticationService(IOptions<StreamKeyAuthenticationSettings> options,
        ILogger<StreamKeyAuthenticationService> logger,
        IStreamKeyAuthenticationHandler authenticationHandler)
    {
        _options = options;
        _logger = logger;
        _authenticationHandler = authenticationHandler;
    }

    public async Task Authenticate(string streamKey, Guid correlationId, CancellationToken cancellationToken)
    {
        var request = CreateStreamKeyRequest(streamKey);
        if (IsAuthenticated(request))
        {
            return;
        }
        // Revoke cancels any running retry loop and clears the previous request and token before
        // the new request is stored on the handler.
        Revoke();
        _authenticationHandler.Request = request;
        await Authenticate(request, correlationId, cancellationToken);
    }

    public async Task ReAuthenticate(string streamKey, Guid correlationId, CancellationToken cancellationToken)
    {
        try
        {
            // Only StreamKeyAuthenticationException is caught; it starts the retry loop, and this
            // call then completes normally.
            await Authenticate(streamKey, correlationId, cancellationToken);
        }
        catch (StreamKeyAuthenticationException)
        {
            var request = CreateStreamKeyRequest(streamKey);
            StartReAuthentication(request, correlationId);
        }
    }

    public void Revoke()
    {
        CancelReAuthentication();
        _authenticationHandler.Request = null;
        _authenticationHandler.ClearToken();
    }

    public void RevokeFixtureTokens()
    {
        Revoke();
    }

    public bool IsAuthenticated()
    {
        // With the feature disabled, every check reports authenticated, so Authenticate never
        // reaches the handler.
        return !_options.Value.Enabled || _authenticationHandler.IsAuthenticated();
    }

    public Task<Token> GetToken(Guid correlationId, CancellationToken cancellationToken)
    {
        return _authenticationHandler.Authenticate(correlationId, cancellationToken);
    }

    public IReadOnlySet<string> GetPermissions()
    {
        return _authenticationHandler.GetPermissions();
    }

    private bool IsAuthenticated(StreamKeyAuthenticationRequest request)
    {
        return !_options.Value.Enabled || _authenticationHandler.IsAuthenticated(request);
    }

    private async Task Authenticate(StreamKeyAuthenticationRequest request, Guid correlationId, CancellationToken cancellationToken)
    {
        // Checked here as well because the retry loop enters through this method rather than the
        // public Authenticate.
        if (IsAuthenticated(request))
        {
            return;
        }
        try
        {
            await _authenticationHandler.Authenticate(correlationId, cancellationToken);
            _logger.LogInformation("[{streamKey}] Authentication successful", MaskStreamKey(request.StreamKey));
        }
        catch (OperationCanceledException exception)
        {
            // Cancellation is logged and swallowed, so the retry policy sees success and stops.
            _logger.LogWarning(exception, "[{streamKey}] Authentication canceled", MaskStreamKey(request.StreamKey));
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "[{streamKey}] Error while authenticating", MaskStreamKey(request.StreamKey));
            // Any other failure is wrapped, so ReAuthenticate and the retry policy can recognise
            // it.
            throw new StreamKeyAuthenticationException("Stream Key authentication failed", exception);
        }
    }

    private static string MaskStreamKey(string? streamKey)
    {
        // Example: "ABCDEFGH" gives "****EFGH"; null, empty or at most four characters give
        // "****".
        if (string.IsNullOrEmpty(streamKey) || streamKey.Length <= 4)
        {
            return "****";
        }
        return "****" + streamKey[^4..];
    }

    private void StartReAuthentication(StreamKeyAuthenticationRequest request, Guid correlationId)
    {
        var policy = CreatePolicy();
        // The source of an earlier loop was already cancelled by Revoke inside the failed
        // Authenticate.
        _cts = new CancellationTokenSource();
        // Fire-and-forget: when the loop ends for any reason, the continuation cancels the source
        // so later CancelReAuthentication calls return early.
        _ = Task.Run(async () =>
            {
                await policy.ExecuteAsync(
                    async _ =>
                        {
                            // Once Revoke or Dispose cancels the source, this exception is not
                            // handled by the policy, so the loop ends.
                            _cts.Token.ThrowIfCancellationRequested();
                            await Authenticate(request, correlationId, _cts.Token);
                        },
                    _cts.Token);
            }, _cts.Token)
                .ContinueWith(_ => CancelReAuthentication());
    }

    private void CancelReAuthentication()
    {
        // Nothing to do before any loop has started or once its source is already cancelled.
        if (_cts == null)
        {
            return;
        }
        if (_cts.IsCancellationRequested)
        {
            return;
        }
        _cts.Cancel();
    }

    private StreamKeyAuthenticationRequest CreateStreamKeyRequest(string streamKey)
    {
        return new StreamKeyAuthenticationRequest(_options.Value.SportId,
            _options.Value.League,
            streamKey,
            _options.Value.IsSupport,
            _options.Value.ApplicationId);
    }

    private AsyncRetryPolicy CreatePolicy()
    {
        return Policy.Handle<StreamKeyAuthenticationException>()
            .WaitAndRetryForeverAsync(_ =>
            {
                // Each failed attempt waits RetryInterval, e.g. 30 seconds, before the next; there
                // is no retry limit.
                return TimeSpan.FromSeconds(_options.Value.RetryInterval.TotalSeconds);
            });
    }

    public void Dispose()
    {
        // Cancels a running retry loop before disposing its source.
        _cts?.Cancel();
        _cts?.Dispose();
    }
}
