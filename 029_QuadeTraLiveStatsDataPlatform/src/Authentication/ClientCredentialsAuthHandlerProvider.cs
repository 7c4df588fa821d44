using Pulsar.Client.Api;

namespace QuadeTra.LiveStats.DataPlatform.Authentication;

/// <summary>
/// The client credentials auth handler provider.
/// </summary>
public sealed class ClientCredentialsAuthHandlerProvider : IClientAuthHandlerProvider
{
    private readonly IClientCredentialsProvider _clientCredentialsProvider;

    /// <summary>
    /// Initializes a new instance of the <see cref="ClientCredentialsAuthHandlerProvider"/> class.
    /// </summary>
    /// <param name="clientCredentialsProvider">The client credentials provider.</param>
    public ClientCredentialsAuthHandlerProvider(IClientCredentialsProvider clientCredentialsProvider)
    {
        _clientCredentialsProvider = clientCredentialsProvider;
    }

    /// <inheritdoc/>
    public async Task<global::Pulsar.Client.Api.Authentication> GetAuthenticationHandlerAsync(string fixtureId)
    {
        // Credentials are fetched on every call, so configuration changes are picked up each time
        // a handler is built.
        var clientCredentials = await _clientCredentialsProvider.GetClientCredentialsAsync();
        // The fixtureId is ignored here. Every fixture shares one OAuth2 client-credentials
        // handler built from the issuer, the audience and the key data URI.
        return AuthenticationFactoryOAuth2.ClientCredentials(
            clientCredentials.IssuerUri, 
            clientCredentials.Audience, 
            clientCredentials.PrivateKeyDataUri);
    }
}
