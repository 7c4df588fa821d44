using System.Text.Json;
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Settings;
using Microsoft.Extensions.Options;
using Pulsar.Client.Api;
using Pulsar.Client.Auth.OAuth2;
using Credentials = Pulsar.Client.Auth.OAuth2.Credentials;

namespace QuadeTra.LiveStats.DataPlatform.Authentication;

/// <summary>
/// The client credentials provider.
/// </summary>
public sealed class ClientCredentialsProvider : IClientCredentialsProvider
{
    private readonly IOptions<PulsarSettings> _options;

    /// <summary>
    /// Initializes a new instance of the <see cref="ClientCredentialsProvider"/> class.
    /// </summary>
    /// <param name="options">The options.</param>
    public ClientCredentialsProvider(IOptions<PulsarSettings> options)
    {
        _options = options;
    }

    /// <summary>
    /// Gets the client credentials from the options
    /// </summary>
    /// <returns>The <see cref="ClientCredentials"/> from the configuration.</returns>
    /// <exception cref="AuthenticationException">Client credentials are not configured.</exception>
    public Task<ClientCredentials> GetClientCredentialsAsync()
    {
        // A missing section throws AuthenticationException before any URI is built. An invalid
        // IssuerUrl makes new Uri throw UriFormatException.
        var options = _options.Value.ClientCredentialsOptions 
                      ?? throw new AuthenticationException("Client credentials are not configured.");

        return Task.FromResult(new ClientCredentials
        {
            IssuerUri = new Uri(options.IssuerUrl),
            Audience = options.Audience,
            PrivateKeyDataUri = EncodePrivateKeyAsDataUri(options)
        });
    }
    
    private static Uri EncodePrivateKeyAsDataUri(ClientCredentialsOptions options)
    {
        // Pulsar's OAuth2 flow reads its key file from a URI. Inlining the serialized credentials
        // as a base64 data URI avoids writing a secret file to disk.
        var content = Convert.ToBase64String(
            JsonSerializer.SerializeToUtf8Bytes(
                new Credentials(
                    options.Type,
                    options.ClientId,
                    options.ClientSecret,
                    options.ClientEmail,
                    options.IssuerUrl)));
        
        // The media type must be application/json so the Pulsar client parses the payload as a
        // credentials document.
        return new Uri($"data:application/json;base64,{content}");
    }
}
