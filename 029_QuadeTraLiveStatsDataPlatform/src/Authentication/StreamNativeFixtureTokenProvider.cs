using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Settings;
using QuadeTra.LiveStats.LiveAccess.Client.V1;
using QuadeTra.LiveStats.LiveAccess.Contracts.V1;
using QuadeTra.LiveStats.Synchronization.Time;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.DataPlatform.Authentication;

/// <summary>
/// The stream native fixture token provider.
/// </summary>
public sealed class StreamNativeFixtureTokenProvider : IAuthenticationTokenProvider, IDisposable
{
    private readonly SemaphoreSlim _semaphore;
    private readonly IOptions<PulsarSettings> _options;
    private readonly ILogger<StreamNativeFixtureTokenProvider> _logger;
    private readonly ILiveAccessClient _liveAccessClient;
    /// <summary>
    /// Tokens are cached per fixture id. All access to this dictionary happens while holding the
    /// semaphore.
    /// </summary>
    private readonly Dictionary<string, Token> _tokens;
    private bool _disposedValue;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="StreamNativeFixtureTokenProvider"/> class.
    /// </summary>
    /// <param name="options">The options.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="liveAccessClient">The live access client.</param>
    public StreamNativeFixtureTokenProvider(
        IOptions<PulsarSettings> options,
        ILogger<StreamNativeFixtureTokenProvider> logger,
        ILiveAccessClient liveAccessClient)
    {
        // StreamNative wants tokens per fixture
        _semaphore = new SemaphoreSlim(1);
        _options = options;
        _logger = logger;
        _liveAccessClient = liveAccessClient;
        _tokens = new Dictionary<string, Token>();
    }

    /// <inheritdoc/>
    public async Task<Token?> GetTokenAsync(string fixtureId)
    {
        var acquired = false;
        try
        {
            // We don't need this locking as this is a standalone component, but it is a way to make
            // sure that two calls don't go to the token-server if the fixture is unregistered and then
            // subsequently re-registered in a very short amount of time.
            acquired = await _semaphore.WaitAsync(TimeSpan.FromSeconds(15));
            if (!acquired)
            {
                _logger.LogError("Failed to acquire semaphore");
                return null;
            }

            // A cached token is reused only while it has more than one minute left. Otherwise a
            // new one is fetched and replaces it.
            if (_tokens.TryGetValue(fixtureId, out var currentToken) &&
                currentToken.ExpiresAtUtc - SynchronizedDateTime.GetUtcNowOffset() > TimeSpan.FromMinutes(1))
            {
                return currentToken;
            }
        
            // The request asks for read access for this fixture, the configured source and the
            // sport.
            var streamNative = await _liveAccessClient.GetLiveAccess<PulsarToken>(
                new LiveAccessRequest(
                    LiveAccessFeedType.Events,
                    fixtureId,
                    _options.Value.SourceId,
                    _options.Value.SportId.ToString(),
                    "v1",
                    LiveAccessStreamType.Pulsar));
            // Expiry is the synchronized clock plus ExpiresIn, matching the clock that the header
            // provider checks against.
            _tokens[fixtureId] = new Token(
                SynchronizedDateTime.GetUtcNow() + TimeSpan.FromSeconds(streamNative.ExpiresIn),
                streamNative.AccessToken);

            return _tokens[fixtureId];
        }
        catch (Exception e)
        {
            // Failures are logged with the fixture id and return null. The previous cached entry,
            // if any, is left in place.
            _logger.LogError(e, "[{fixtureId}] Failed to get pulsar token for source {source}", fixtureId, _options.Value.SourceId);

            return null;
        }
        finally
        {
            // Release only when the wait succeeded, so a timed-out caller cannot free another
            // caller's hold.
            if (acquired)
            {
                _semaphore.Release();
            }
        }
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        // The flag makes repeated Dispose calls harmless.
        if (!_disposedValue)
        {
            _semaphore.Dispose();
            _disposedValue = true;
        }
    }
}
