/*
 * Creates one token keeper per fixture by packing the fixture and sport ids into a TokenConfig.
 * The factory's token provider, clock and logger are shared across all keepers it creates.
 */
using System;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Ably.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Ably.Factories;

public class TokenKeeperFactory : ITokenKeeperFactory
{
    private readonly ITokenProvider _tokenProvider;
    private readonly TimeProvider _timeProvider;
    private readonly ILogger<TokenKeeper> _logger;

    public TokenKeeperFactory(ITokenProvider tokenProvider, TimeProvider timeProvider,
        ILogger<TokenKeeper> logger)
    {
        _tokenProvider = tokenProvider;
        _timeProvider = timeProvider;
        _logger = logger;
    }
    
    public ITokenKeeper Create(IOptions<AblyConfig> options, string fixtureId, int? sportId)
    {
        // A null sportId stays null here; no fallback to the configured sport id is applied at
        // this step.
        var tokenConfig = new TokenConfig
        {
            FixtureId = fixtureId,
            SportId = sportId?.ToString()
        };
        return new TokenKeeper(_tokenProvider, options, tokenConfig, _logger, _timeProvider);
    }
}
