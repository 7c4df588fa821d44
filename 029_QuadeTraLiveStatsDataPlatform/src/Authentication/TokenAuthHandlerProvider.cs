/*
 * Turns a per-fixture token into a Pulsar token authentication handler. It asks the injected token
 * provider for that fixture's token and wraps the token's value with AuthenticationFactory.Token.
 */
using Pulsar.Client.Api;

namespace QuadeTra.LiveStats.DataPlatform.Authentication;

public sealed class TokenAuthHandlerProvider : IClientAuthHandlerProvider
{
    private readonly IAuthenticationTokenProvider _tokenProvider;

    public TokenAuthHandlerProvider(IAuthenticationTokenProvider tokenProvider)
    {
        _tokenProvider = tokenProvider;
    }

    public async Task<global::Pulsar.Client.Api.Authentication> GetAuthenticationHandlerAsync(string fixtureId)
    {
        // Null or empty ids fail here, before the token provider is ever called.
        if (string.IsNullOrEmpty(fixtureId))
            throw new AuthenticationException("Token authentication requires fixture Id.");

        var token = await _tokenProvider.GetTokenAsync(fixtureId);
        // A missing token raises AuthenticationException instead of returning a handler.
        if (token is null)
            throw new AuthenticationException("[" + fixtureId + "] Failed to get authentication token.");

        return AuthenticationFactory.Token(token.Value);
    }
}
