/*
 * Fetches OAuth2 client-credentials access tokens from the issuer configured in PulsarSettings.
 * GetTokenAsync lets one request run at a time through the semaphore, builds the token request and
 * posts it through the named HTTP client. It turns the response into a Token with an absolute
 * expiry taken from the injected TimeProvider. The token endpoint is found through the issuer's
 * discovery document on first use and kept for later calls. A semaphore timeout, an error
 * response, an empty access token or any exception, including missing configuration, is logged and
 * returned as null rather than thrown.
 */
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Settings;
using IdentityModel.Client;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Pulsar.Client.Api;

namespace QuadeTra.LiveStats.DataPlatform.Authentication;

/// <summary>
/// The stream native client credentials token provider.
/// </summary>
public sealed class StreamNativeClientCredentialsTokenProvider : IAuthenticationTokenProvider, IDisposable
{
    /// <summary>
    /// One permit, so token requests from this instance run one at a time; this also keeps two
    /// callers from resolving and writing _tokenEndpoint at once.
    /// </summary>
    private readonly SemaphoreSlim _semaphore = new (1,1);
    private readonly ILogger<StreamNativeClientCredentialsTokenProvider> _logger;
    private readonly IOptions<PulsarSettings> _options;
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly TimeProvider _timeProvider;
    /// <summary>
    /// Null until the first successful discovery lookup, then reused for the life of the instance.
    /// </summary>
    private Uri? _tokenEndpoint;
    
    /// <summary>
    /// The Pulsar HTTP client name.
    /// </summary>
    public const string PulsarHttpClientName = "pulsar-oauth2-client";
    
    /// <summary>
    /// Initializes a new instance of the <see cref="StreamNativeClientCredentialsTokenProvider"/> class.
    /// </summary>
    /// <param name="logger">The logger.</param>
    /// <param name="options">The options.</param>
    /// <param name="httpClientFactory">The http client factory.</param>
    /// <param name="timeProvider">The time provider.</param>
    public StreamNativeClientCredentialsTokenProvider(
        ILogger<StreamNativeClientCredentialsTokenProvider> logger,
        IOptions<PulsarSettings> options,
        IHttpClientFactory httpClientFactory,
        TimeProvider timeProvider)
    {
        _logger = logger;
        _options = options;
        _httpClientFactory = httpClientFactory;
        _timeProvider = timeProvider;
    }
    
    /// <inheritdoc/>
    public async Task<Token?> GetTokenAsync(string fixtureId)
    {
        // Set only once WaitAsync succeeds, so the finally block releases just a permit this call
        // really holds.
        var acquired = false;
        try
        {
            // Waits at most 15 seconds; on timeout the caller gets null, not an exception.
            acquired = await _semaphore.WaitAsync(TimeSpan.FromSeconds(15));
            if (!acquired)
            {
                _logger.LogError("Failed to acquire semaphore.");

                return null;
            }

            var client = _httpClientFactory.CreateClient(PulsarHttpClientName);
            var request = await GenerateClientCredentialsTokenRequestAsync();
            
            var tokenResponse = await client.RequestClientCredentialsTokenAsync(request);

            // An error response from the token endpoint is logged with its description and gives
            // null.
            if (tokenResponse.IsError)
            {
                _logger.LogError(
                    "Failed to get pulsar token for source {source}: {errorDescription}",
                    _options.Value.SourceId,
                    tokenResponse.ErrorDescription);

                return null;
            }

            if (string.IsNullOrEmpty(tokenResponse.AccessToken))
            {
                _logger.LogError(
                    "Failed to get pulsar token for source {source}. Token response did not contain access token.",
                    _options.Value.SourceId);

                return null;
            }

            // Expiry is the current time plus ExpiresIn seconds, e.g. now 12:00:00 with ExpiresIn
            // 3600 gives 13:00:00.
            return new Token(
                _timeProvider.GetUtcNow().DateTime + TimeSpan.FromSeconds(tokenResponse.ExpiresIn),
                tokenResponse.AccessToken);
        }
        catch (Exception ex)
        {
            // Also catches the AuthenticationException thrown for missing client credentials or an
            // unresolvable endpoint, so those reach callers only as null.
            _logger.LogError(ex, "Failed to get pulsar token for source {source}.", _options.Value.SourceId);
            return null;
        }
        finally
        {
            // Releasing a permit that was never taken would push the count past its maximum of 1
            // and throw SemaphoreFullException.
            if (acquired)
            {
                _semaphore.Release();
            }
        }
    }
    
    private async Task<ClientCredentialsTokenRequest> GenerateClientCredentialsTokenRequestAsync()
    {
        var clientCredentialsOptions = _options.Value.ClientCredentialsOptions 
            ?? throw new AuthenticationException("Client credentials are not configured.");

        // Discovery runs only while the field is null; if it throws, the field stays null and the
        // next call tries again.
        _tokenEndpoint ??= await ResolveTokenEndpointAsync(clientCredentialsOptions.IssuerUrl);         

        // AuthorizationHeader style sends the client id and secret as a Basic authorization header
        // rather than in the form body, and the audience goes as an extra form parameter.
        return new ClientCredentialsTokenRequest
        {
            ClientId = clientCredentialsOptions.ClientId,
            ClientSecret = clientCredentialsOptions.ClientSecret,
            ClientCredentialStyle = ClientCredentialStyle.AuthorizationHeader,
            RequestUri = _tokenEndpoint,
            Method = HttpMethod.Post,
            GrantType = "client_credentials",
            Parameters = { { "audience", clientCredentialsOptions.Audience } }
        };
    }
    
    private async Task<Uri> ResolveTokenEndpointAsync(string issuerUrl)
    {
        var discoveryDocument = await _httpClientFactory
            .CreateClient(PulsarHttpClientName)
            .GetDiscoveryDocumentAsync(issuerUrl);
            
        // A missing document or a document without a token endpoint both end the request with an
        // AuthenticationException.
        if (discoveryDocument?.TokenEndpoint == null)
        {
            throw new AuthenticationException("Unable to resolve token endpoint.");
        }
            
        return new Uri(discoveryDocument.TokenEndpoint);
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        _semaphore.Dispose();
    }
}
