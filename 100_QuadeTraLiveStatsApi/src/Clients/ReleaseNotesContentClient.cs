/*
 * Fetches one release notes document over HTTP from the given URL and deserializes its JSON body,
 * returning null rather than throwing when the server answers with a non-success status.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Api.Models;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Api.Clients;

/// <summary>
/// Reads release notes content ({"title", "content"} JSON) from the URL the release notes service
/// lists for a version.
/// </summary>
public sealed class ReleaseNotesContentClient(ILogger<ReleaseNotesContentClient> logger, IHttpClientFactory httpClientFactory)
    : IReleaseNotesContentClient
{
    private readonly ILogger<ReleaseNotesContentClient> _logger = logger;
    private readonly IHttpClientFactory _httpClientFactory = httpClientFactory;

    public async Task<ReleaseNotesContent?> GetContentAsync(string contentUrl, CancellationToken cancellationToken = default)
    {
        // A named client, so any handlers or settings registered under this class name apply to
        // the request.
        var httpClient = _httpClientFactory.CreateClient(nameof(ReleaseNotesContentClient));
        using var response = await httpClient.GetAsync(contentUrl, cancellationToken);
        if (!response.IsSuccessStatusCode)
        {
            _logger.LogWarning("Release notes content {contentUrl} not received: {statusCode}.", contentUrl, response.StatusCode);
            return null;
        }

        // Deserialization errors, and request failures before any status arrives, are not caught
        // here and reach the caller.
        return await response.Content.ReadFromJsonAsync<ReleaseNotesContent>(cancellationToken);
    }
}
