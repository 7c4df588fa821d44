using System.Net.Http.Headers;
using Confluent.SchemaRegistry;
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.Synchronization.Time;
using Pulsar.Client.Api;

namespace QuadeTra.LiveStats.DataPlatform.Authentication;

/// <summary>
/// The stream native authentication value header provider.
/// </summary>
public sealed class StreamNativeAuthenticationValueHeaderProvider : 
    IAuthenticationBearerHeaderValueProvider
{
    private readonly IAuthenticationTokenProvider _tokenProvider;
    private readonly string _fixtureId;
    /// <summary>
    /// The token stays null until the first InitOrRefreshAsync, and it can become null again if the
    /// token provider fails.
    /// </summary>
    private Token? _token;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="StreamNativeAuthenticationValueHeaderProvider"/> class.
    /// </summary>
    /// <param name="tokenProvider">The token provider.</param>
    /// <param name="fixtureId">The fixture id.</param>
    public StreamNativeAuthenticationValueHeaderProvider(IAuthenticationTokenProvider tokenProvider, string fixtureId)
    {
        _tokenProvider = tokenProvider;
        _fixtureId = fixtureId;
    }
    
    /// <inheritdoc/>
    public async Task InitOrRefreshAsync() => _token = await _tokenProvider.GetTokenAsync(_fixtureId);

    /// <inheritdoc/>
    public bool NeedsInitOrRefresh() => _token is null || _token.ExpiresAtUtc - 
        SynchronizedDateTime.GetUtcNow() <= TimeSpan.FromMinutes(1);

    ///<inheritdoc/>
    public AuthenticationHeaderValue GetAuthenticationHeader()
    {
        // Callers must run InitOrRefreshAsync first, or this throws.
        if (_token is null) throw new AuthenticationException("Failed to get StreamNative oidc token");
        
        return new AuthenticationHeaderValue("Bearer", _token.Value);
    }
    
    /// <inheritdoc/>
    public string GetLogicalCluster() => string.Empty;

    /// <inheritdoc/>
    public string GetIdentityPool() => string.Empty;
}
