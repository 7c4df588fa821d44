/*
 * Implements the release-notes operations on top of an injected web API client. Each call copies
 * an optional correlation id into a header dictionary and builds a resource path from the
 * application, sport and league, adding a release version for update and delete. It turns that
 * path into a command with its access requirements and hands it to the rich HTTP client's matching
 * verb. Writes require both an API key and authentication, while the read sets only the API key
 * requirement and appends its filters as a query string. The class keeps no state beyond the
 * injected client, so calls are independent of each other.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.ReleaseNotes.Contracts.V1;
using QuadeTra.LiveStats.Webapi.Client;
using Microsoft.AspNetCore.Http.Extensions;

namespace QuadeTra.LiveStats.ReleaseNotes.Client.V1;

/// <summary>
/// Client for managing release notes.
/// </summary>
public sealed class ReleaseNotesClient : IReleaseNotesClient
{
    private readonly IWebapiClient _apiClient;

    public ReleaseNotesClient(IWebapiClient apiClient) => _apiClient = apiClient;

    public Task CreateReleaseNotesAsync(
        int applicationId,
        int sportId,
        string league,
        CreateReleaseNotesRequest request,
        string? correlationId = null,
        CancellationToken cancellationToken = default)
    {
        Dictionary<string, string> headers = new();
        
        // The header is added only when an id is supplied; with null, the dictionary stays empty
        // but is still passed on.
        if (correlationId is not null) headers.Add("Correlation-ID", correlationId);
        
        var path = $"api/v1/applications/{applicationId}/sports/{sportId}/leagues/{league}/release/notes";
        var command = _apiClient.CommandBuilder
            .WithApiKeyRequired(true)
            .WithAuthenticationRequired(true)
            .Build(path);
        // Create posts to the collection path, with no version segment, and sends the given
        // request object as the body.
        return _apiClient.RichHttpClient.Post(command, request, headers, cancellationToken);
    }

    public Task UpdateReleaseNotesAsync(
        int applicationId,
        int sportId,
        string league,
        string releaseVersion,
        UpdateReleaseNotesRequest request,
        string? correlationId = null,
        CancellationToken cancellationToken = default)
    {
        Dictionary<string, string> headers = new();
        
        if (correlationId is not null) headers.Add("Correlation-ID", correlationId);
        
        var path = $"api/v1/applications/{applicationId}/sports/{sportId}/leagues/{league}/release/notes/{releaseVersion}";
        var command = _apiClient.CommandBuilder
            .WithApiKeyRequired(true)
            .WithAuthenticationRequired(true)
            .Build(path);
        // Update sends PATCH to the version-specific path built just above.
        return _apiClient.RichHttpClient.Patch(command, request, headers, cancellationToken);
    }

    public Task DeleteReleaseNotesAsync(
        int applicationId,
        int sportId,
        string league,
        string releaseVersion,
        string? correlationId = null,
        CancellationToken cancellationToken = default)
    {
        Dictionary<string, string> headers = new();
        
        if (correlationId is not null) headers.Add("Correlation-ID", correlationId);
        
        var path = $"api/v1/applications/{applicationId}/sports/{sportId}/leagues/{league}/release/notes/{releaseVersion}";
        var command = _apiClient.CommandBuilder
            .WithApiKeyRequired(true)
            .WithAuthenticationRequired(true)
            .Build(path);
        return _apiClient.RichHttpClient.Delete(command, headers, cancellationToken);
    }

    public Task<ReleaseNotesResult[]> GetReleaseNotesAsync(
        int applicationId,
        int sportId,
        string league,
        string? version = null,
        int? count = null,
        bool? includeDraft = null,
        string? correlationId = null,
        CancellationToken cancellationToken = default)
    {
        Dictionary<string, string> headers = new();
        
        if (correlationId is not null) headers.Add("Correlation-ID", correlationId);
        
        var queryBuilder = new QueryBuilder();

        // A null or whitespace-only version is dropped; a real value is sent under the key
        // toVersion, not version.
        if (!string.IsNullOrWhiteSpace(version)) queryBuilder.Add("toVersion", version);
        if (count.HasValue) queryBuilder.Add("count", count.ToString());
        // bool.ToString gives True or False, so it is lowercased to send true or false.
        if (includeDraft.HasValue) queryBuilder.Add("includeDraft", includeDraft.ToString()?.ToLowerInvariant());
        
        // QueryBuilder.ToString yields an empty string when nothing was added, otherwise a leading
        // ? followed by encoded pairs; for example, count 5 and includeDraft false give
        // .../release/notes?count=5&includeDraft=false.
        var path =
            $"api/v1/applications/{applicationId}/sports/{sportId}/leagues/{league}/release/notes{queryBuilder.ToString()}";
        var command = _apiClient.CommandBuilder.WithApiKeyRequired(true).Build(path);
        return _apiClient.RichHttpClient.Get<ReleaseNotesResult[]>(command, headers, cancellationToken);
    }
}
