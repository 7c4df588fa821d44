/*
 * Returns release notes for the configured application, sport and league. The notes are listed for
 * either the configured version or every version, and only Public ones are kept. The content of
 * each is then loaded in batches, and every kept result becomes an entry in the original order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Api.Clients;
using QuadeTra.LiveStats.Api.Models;
using QuadeTra.LiveStats.Api.Settings;
using QuadeTra.LiveStats.ReleaseNotes.Client.V1;
using QuadeTra.LiveStats.ReleaseNotes.Contracts.V1;
using Microsoft.Extensions.Options;
using static QuadeTra.LiveStats.ReleaseNotes.Contracts.V1.ReleaseNotesStatus;

namespace QuadeTra.LiveStats.Api;

public sealed class ReleaseNotesProvider(
    IOptions<ReleaseNotesSettings> options,
    IReleaseNotesClient releaseNotesClient,
    IReleaseNotesContentClient releaseNotesContentClient) : IReleaseNotesProvider
{
    private readonly IOptions<ReleaseNotesSettings> _options = options;
    private readonly IReleaseNotesClient _releaseNotesClient = releaseNotesClient;
    private readonly IReleaseNotesContentClient _releaseNotesContentClient = releaseNotesContentClient;

    public async Task<ReleaseNotesEntry[]> GetReleaseNotesAsync(
        bool allReleaseNotes,
        Guid? correlationId = null,
        CancellationToken cancellationToken = default)
    {
        var settings = _options.Value;
        // When all notes are requested, null is passed as the version instead of the configured
        // one. Version 2.1, for example, is otherwise sent as "2.1".
        var version = allReleaseNotes ? null : settings.Version.ToString();
        var results = (await _releaseNotesClient.GetReleaseNotesAsync(
            settings.ApplicationId,
            settings.SportId,
            settings.League,
            version,
            correlationId: correlationId?.ToString(),
            cancellationToken: cancellationToken)).Where(result => result.Status == Public);
        return await ToReleaseNotesEntriesAsync(results, cancellationToken);
    }

    private async Task<ReleaseNotesEntry[]> ToReleaseNotesEntriesAsync(
        IEnumerable<ReleaseNotesResult> results, CancellationToken cancellationToken)
    {
        // Batches limit content requests to five at a time. Twelve results, for example, run as
        // batches of 5, 5 and 2. WhenAll keeps input order, and batches are appended in turn, so
        // entries match the order of the results. An exception from any fetch propagates and fails
        // the whole call.
        const int chunkSize = 5;
        var entries = new List<ReleaseNotesEntry>();
        foreach (var chunk in results.Chunk(chunkSize))
        {
            var releaseNotesEntries = await Task.WhenAll(chunk.Select(result =>
                GetReleaseNotesWithContentAsync(result, cancellationToken)));
            entries.AddRange(releaseNotesEntries);
        }
        return entries.ToArray();
    }

    private async Task<ReleaseNotesEntry> GetReleaseNotesWithContentAsync(ReleaseNotesResult result,
        CancellationToken cancellationToken)
    {
        ReleaseNotesContent? releaseNotesContent = null;
        // Content is fetched only for successful results that have a URL. All others still produce
        // an entry, with IsSuccess false and null title and content but the version kept.
        if (result.IsSuccess && !string.IsNullOrEmpty(result.ContentUrl))
        {
            releaseNotesContent = await _releaseNotesContentClient.GetContentAsync(result.ContentUrl, 
                cancellationToken);
        }

        // Success reflects whether content was obtained, not the listing status, so a null content
        // response also gives false.
        return new ReleaseNotesEntry
        {
            IsSuccess = releaseNotesContent != null,
            Title = releaseNotesContent?.Title,
            Content = releaseNotesContent?.Content,
            Version = result.Version
        };
    }
}
