/*
 * Keeps one fixture's access token current and lends it to callers through GetTokenAsync. Every
 * poll, whether from the constructor, the timer or GetTokenAsync, runs RefreshAsync under a
 * one-slot lock and then UpdateStatus. A poll that waits behind another therefore finds the token
 * that one fetched. A failed or empty fetch is logged and leaves the previous token in place.
 */
using QuadeTra.LiveStats.RemoteData.Ably.Extensions;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Ably.Models;
using IO.Ably;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Ably;

/// <summary>
/// Holds one fixture's token. It polls at once and then every TokenPollingInterval, and fetches a
/// new token when there is none or the current one expires within TokenRefreshBeforeExpiration.
/// After each poll the status (Missing, Valid, Expired) is worked out again and a change is
/// reported as (current, past).
/// </summary>
public sealed class TokenKeeper : ITokenKeeper
{
    private readonly ITokenProvider _tokenProvider;
    private readonly AblyConfig _config;
    private readonly TokenConfig _tokenConfig;
    private readonly ILogger<TokenKeeper> _logger;
    private readonly TimeProvider _timeProvider;
    /// <summary>
    /// Serializes refreshes so overlapping polls never fetch in parallel.
    /// </summary>
    private readonly SemaphoreSlim _refreshLock = new(1, 1);
    private readonly ITimer _timer;
    private TokenResponse _token;
    private TokenStatus _status = TokenStatus.Missing;

    public TokenKeeper(ITokenProvider tokenProvider, IOptions<AblyConfig> options, TokenConfig tokenConfig,
        ILogger<TokenKeeper> logger, TimeProvider timeProvider)
    {
        _tokenProvider = tokenProvider;
        _config = options.Value;
        _tokenConfig = tokenConfig;
        _logger = logger;
        _timeProvider = timeProvider;
        // The first token is asked for at once, so the channel is known as soon as the provider answers.
        _ = PollAsync();
        // The timer's first tick comes one interval after construction, since the constructor has
        // already polled once.
        _timer = timeProvider.CreateTimer(_ => _ = PollAsync(), null, _config.TokenPollingInterval, _config.TokenPollingInterval);
    }

    public event Action<TokenStatus, TokenStatus> TokenStatusChanged;

    public string ChannelName => _token?.ChannelName;

    public DateTime? Expiration => _token?.ExpiresAtUtc?.UtcDateTime;

    /// <summary>
    /// Polls first, so a caller may wait for a fetch. With no token yet it returns null, and a
    /// missing expiry becomes the default DateTimeOffset.
    /// </summary>
    public async Task<TokenDetails> GetTokenAsync(TokenParams tokenParams)
    {
        await PollAsync();
        var token = _token;
        return token == null
            ? null
            : new TokenDetails(token.AccessToken) { ClientId = tokenParams?.ClientId, Expires = token.ExpiresAtUtc ?? default };
    }

    private async Task PollAsync()
    {
        try
        {
            // Exceptions from the refresh stop here, so the discarded poll tasks do not carry
            // provider failures, and the status is still recomputed.
            await RefreshAsync();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Failed to get an Ably token.", _tokenConfig.FixtureId);
        }

        UpdateStatus();
    }

    private async Task RefreshAsync()
    {
        await _refreshLock.WaitAsync();
        try
        {
            var expiresAt = _token?.ExpiresAtUtc;
            // Example: a token expiring at 12:00 with a 5-minute refresh margin is kept while now
            // is before 11:55 and replaced from 11:55 on. A token with no expiry is always fetched
            // again.
            if (expiresAt != null && expiresAt.Value - _config.TokenRefreshBeforeExpiration > _timeProvider.GetUtcNow())
            {
                return;
            }

            var request = new TokenRequest(_config.FeedType, _tokenConfig.FixtureId, _config.Source,
                _config.GetSportId(_tokenConfig.SportId), _config.SportApiVersion);
            var token = await _tokenProvider.GetToken(request);
            if (string.IsNullOrEmpty(token?.AccessToken))
            {
                _logger.LogWarning("[{fixtureId}] The token provider gave no Ably token.", _tokenConfig.FixtureId);
                return;
            }

            _token = token;
            _logger.LogDebug("[{fixtureId}] Ably token for {channelName} fetched, expires at {expiresAt}.",
                _tokenConfig.FixtureId, token.ChannelName, token.ExpiresAtUtc);
        }
        finally
        {
            _refreshLock.Release();
        }
    }

    private void UpdateStatus()
    {
        var token = _token;
        // A token without ExpiresAtUtc compares false against now and so counts as Valid.
        var current = token == null ? TokenStatus.Missing
            : token.ExpiresAtUtc <= _timeProvider.GetUtcNow() ? TokenStatus.Expired
            : TokenStatus.Valid;
        // The swap returns the old status in one step, so when two polls finish together only the
        // one that changed it raises the event.
        var past = Interlocked.Exchange(ref _status, current);
        if (current != past)
        {
            TokenStatusChanged?.Invoke(current, past);
        }
    }

    public void Dispose()
    {
        _timer.Dispose();
    }
}
