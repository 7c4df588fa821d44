using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Api.Models;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Hubs.ReleaseNotes;

/// <summary>
/// Middleware for getting release notes from the <see cref="IReleaseNotesProvider"/> via SignalR.
/// </summary>
public class ReleaseNotesHub : Hub
{
    private readonly IReleaseNotesProvider _releaseNotesProvider;
    private readonly ILogger<ReleaseNotesHub> _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="ReleaseNotesHub"/> class.
    /// </summary>
    /// <param name="logger">A logger.</param>
    /// <param name="releaseNotesProvider">A provider to be used to access release notes from external sources.</param>
    public ReleaseNotesHub(ILogger<ReleaseNotesHub> logger, IReleaseNotesProvider releaseNotesProvider)
    {
        _logger = logger;
        _releaseNotesProvider = releaseNotesProvider;
    }

    /// <summary>
    /// Gets the release notes for the application.
    /// </summary>
    /// <param name="requestMetadata">Client-side metadata associated with the request, like authentication context, user understanding, command type.</param>
    public async Task<ReleaseNotes> GetReleaseNotes(RequestMetadata requestMetadata)
    {
        try
        {
            // Passing false asks the provider for the default subset, whereas GetAllReleaseNotes
            // passes true.
            return await GetReleaseNotes(false);
        }
        catch (Exception e)
        {
            // Each failure is logged here before being rethrown, so the client only sees the
            // wrapped failure message while the full exception stays in the log.
            _logger.LogError(e, "Failed to get release notes.");
            // The original exception is passed on as the inner cause, unlike the live stream hub
            // failures, which pass only a message.
            throw HubHelper.Failure("Failed to get release notes.", e);
        }
    }

    /// <summary>
    /// Gets all the release notes from RMarkdown file available for the application.
    /// </summary>
    /// <param name="requestMetadata">Client-side metadata associated with the request, like authentication context, user understanding, command type.</param>
    public async Task<ReleaseNotes> GetAllReleaseNotes(RequestMetadata requestMetadata)
    {
        try
        {
            return await GetReleaseNotes(true);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to get release notes.");
            throw HubHelper.Failure("Failed to get release notes.", e);
        }
    }

    /// <summary>
    /// Both public methods funnel through this helper, so the shared step lives in one place and
    /// only the flag differs.
    /// </summary>
    private async Task<ReleaseNotes> GetReleaseNotes(bool allReleaseNotes)
    {
        // A fresh Guid is passed on every call, so no two requests share that value.
        ReleaseNotesEntry[] allReleaseNotesEntries = await _releaseNotesProvider.GetReleaseNotesAsync(allReleaseNotes, Guid.NewGuid());
        return new ReleaseNotes(allReleaseNotesEntries);
    }
}
