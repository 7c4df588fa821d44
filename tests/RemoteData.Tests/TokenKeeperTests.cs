/*
 * Tests the token keeper against the scripted Tokens provider and a ManualClock. One test moves
 * the clock past a token's expiry and checks the status-change events, the refreshed token and
 * channel, and the fields of the first request. The other checks that a token is requested again
 * only when it expires within the refresh margin.
 */
using IO.Ably;
using QuadeTra.LiveStats.RemoteData.Ably;
using QuadeTra.LiveStats.RemoteData.Ably.Factories;
using QuadeTra.LiveStats.RemoteData.Ably.Models;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Xunit;

namespace RemoteData.Tests;

public class TokenKeeperTests
{
    /// <summary>
    /// This shared clock is never moved, so the expirations from Token are fixed offsets from its
    /// starting instant.
    /// </summary>
    private static readonly ManualClock Clock = new();

    private static TokenResponse Token(string name, TimeSpan expiresIn) =>
        new() { AccessToken = name, ChannelName = "channel-" + name, ExpiresAtUtc = Clock.Now + expiresIn };

    [Fact]
    public async Task An_expired_token_is_reported_and_refreshed()
    {
        var clock = new ManualClock();
        // Answers in order: a token valid for 10 minutes, then a throw, then a token valid for 40
        // minutes.
        var tokens = new Tokens(
            new TokenResponse { AccessToken = "a", ChannelName = "channel-a", ExpiresAtUtc = clock.Now.AddMinutes(10) },
            null,
            new TokenResponse { AccessToken = "b", ChannelName = "channel-b", ExpiresAtUtc = clock.Now.AddMinutes(40) });
        using var keeper = new TokenKeeperFactory(tokens, clock, NullLogger<TokenKeeper>.Instance)
            .Create(Options.Create(Wiring.Config()), "42", null);
        var changes = new List<(TokenStatus, TokenStatus)>();
        keeper.TokenStatusChanged += (current, past) => changes.Add((current, past));

        // Twenty minutes on, token "a" expired ten minutes ago.
        clock.Now = clock.Now.AddMinutes(20);
        await keeper.GetTokenAsync(new TokenParams());
        var details = await keeper.GetTokenAsync(new TokenParams());

        // Handlers receive (current, past): first Valid to Expired, then back to Valid once token
        // "b" is handed out.
        Assert.Equal([(TokenStatus.Expired, TokenStatus.Valid), (TokenStatus.Valid, TokenStatus.Expired)], changes);
        Assert.Equal("b", details.Token);
        Assert.Equal("channel-b", keeper.ChannelName);
        // The first request carries the config's channel type, source and version fields together
        // with fixture id "42".
        Assert.Equal(new TokenRequest("events", "42", "source-1", "1", "v1"), tokens.Requests[0]);
    }

    [Theory]
    // Refreshed once the token expires within TokenRefreshBeforeExpiration (1 minute).
    [InlineData(30, 2)]
    [InlineData(120, 1)]
    public async Task A_token_is_refreshed_only_close_to_its_expiry(int expiresInSeconds, int requests)
    {
        var tokens = new Tokens(Token("a", TimeSpan.FromSeconds(expiresInSeconds)));
        using var keeper = new TokenKeeper(tokens, Options.Create(Wiring.Config()), new TokenConfig { FixtureId = "42" },
            NullLogger<TokenKeeper>.Instance, Clock);

        // With 30 s left the token is inside the one-minute margin, so a second request follows.
        // With 120 s left it is not, and one request is all that is made.
        await keeper.GetTokenAsync(new TokenParams());

        Assert.Equal(requests, tokens.Requests.Count);
    }
}
