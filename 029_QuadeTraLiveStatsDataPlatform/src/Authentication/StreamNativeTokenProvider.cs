/*
 * Hands out Pulsar access tokens per fixture. Each token is cached in a dictionary keyed by
 * fixture id. A new one is fetched from the live-access client when none is cached or the cached
 * one has a minute or less left. A single semaphore serializes every lookup and refresh, so only
 * one caller at a time reads or writes the shared dictionary. A 15-second semaphore timeout or any
 * exception during the fetch is logged and returns null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.LocalStorage;

namespace QuadeTra.LiveStats.DataPlatform.Authentication
{
    using QuadeTra.LiveStats.DataPlatform.Models;
    using QuadeTra.LiveStats.DataPlatform.Settings;
    using QuadeTra.LiveStats.LiveAccess.Client.V1;
    using QuadeTra.LiveStats.LiveAccess.Contracts.V1;
    using QuadeTra.LiveStats.Synchronization.Time;
    using Microsoft.Extensions.Logging;
    using Microsoft.Extensions.Options;

    public sealed class StreamNativeTokenProvider : IAuthenticationTokenProvider, IDisposable
    {
        private readonly SemaphoreSlim _semaphore;
        private readonly IOptions<PulsarSettings> _options;
        private readonly ILogger<StreamNativeTokenProvider> _logger;
        private readonly ILiveAccessClient _liveAccessClient;
        private readonly Dictionary<string, Token> _tokens;
        private bool _disposedValue;

        public StreamNativeTokenProvider(IOptions<PulsarSettings> options, ILogger<StreamNativeTokenProvider> logger, ILiveAccessClient liveAccessClient)
        {
            _semaphore = new SemaphoreSlim(1);
            _options = options;
            _logger = logger;
            _liveAccessClient = liveAccessClient;
            _tokens = new Dictionary<string, Token>();
        }

        public async Task<Token?> GetTokenAsync(string fixtureId)
        {
            bool semaphoreAcquired = false;

            try
            {
                // Waits at most 15 seconds; on timeout the caller gets null, and the finally block
                // skips Release because the count was never taken.
                semaphoreAcquired = await _semaphore.WaitAsync(TimeSpan.FromSeconds(15));

                if (!semaphoreAcquired) 
                {
                    _logger.LogError("Failed to acquire semaphore");
                    return default;
                }

                if (_tokens.TryGetValue(fixtureId, out Token? token))
                {
                    // Check if token is valid for another 1 minute
                    if (token.ExpiresAtUtc - SynchronizedDateTime.GetUtcNowOffset() > TimeSpan.FromMinutes(1))
                    {
                        return token;
                    }
                }

                // Requests an events-feed Pulsar stream token for this fixture, passing the
                // configured source id, the sport id as a string and contract version v1.
                var accessToken = await _liveAccessClient.GetLiveAccess<PulsarToken>(new LiveAccessRequest(LiveAccessFeedType.Events, fixtureId, _options.Value.SourceId, _options.Value.SportId.ToString(), "v1", LiveAccessStreamType.Pulsar));

                // Expiry is the synchronized clock plus ExpiresIn seconds, so ExpiresIn 3600 gives
                // now plus one hour, and the one-minute margin above lets this entry be reused for
                // about 59 minutes.
                _tokens[fixtureId] = new Token(SynchronizedDateTime.GetUtcNow() + TimeSpan.FromSeconds(accessToken.ExpiresIn), accessToken.AccessToken);

                return _tokens[fixtureId];
            }
            catch(Exception ex)
            {
                _logger.LogError(ex, "[{fixtureId}] Failed to get pulsar token for source {source}", fixtureId, _options.Value.SourceId);
                return default;
            }
            finally
            {
                if (semaphoreAcquired)
                {
                    _semaphore.Release();
                }
            }
        }

        public void Dispose()
        {
            // The flag turns a second Dispose call into a no-op instead of disposing the semaphore
            // twice.
            if (!_disposedValue)
            {
                _semaphore.Dispose();
                _disposedValue = true;
            }
        }
    }

}
