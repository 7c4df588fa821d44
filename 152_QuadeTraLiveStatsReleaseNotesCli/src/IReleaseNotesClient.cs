/*
 * Declares the release-notes operations keyed by application, sport and league: creating notes,
 * updating or deleting them by release version, and reading them back as an array. Every method
 * accepts an optional correlation id and a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.ReleaseNotes.Contracts.V1;

namespace QuadeTra.LiveStats.ReleaseNotes.Client.V1;

public interface IReleaseNotesClient
{
    Task CreateReleaseNotesAsync(
        int applicationId,
        int sportId,
        string league,
        CreateReleaseNotesRequest request,
        string? correlationId = null,
        CancellationToken cancellationToken = default);

    Task UpdateReleaseNotesAsync(
        int applicationId,
        int sportId,
        string league,
        string releaseVersion,
        UpdateReleaseNotesRequest request,
        string? correlationId = null,
        CancellationToken cancellationToken = default);

    Task DeleteReleaseNotesAsync(
        int applicationId,
        int sportId,
        string league,
        string releaseVersion,
        string? correlationId = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Version, count and includeDraft are independent optional filters; in the shown
    /// implementation a null filter is left out of the request entirely.
    /// </summary>
    Task<ReleaseNotesResult[]> GetReleaseNotesAsync(
        int applicationId,
        int sportId,
        string league,
        string? version = null,
        int? count = null,
        bool? includeDraft = null,
        string? correlationId = null,
        CancellationToken cancellationToken = default);
}
