using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Api.Models;

namespace QuadeTra.LiveStats.Api;

/// <summary>
/// Release notes of this application: those of the current version, or of every version.
/// </summary>
public interface IReleaseNotesProvider
{
    Task<ReleaseNotesEntry[]> GetReleaseNotesAsync(bool allReleaseNotes, Guid? correlationId = null,
        CancellationToken cancellationToken = default);
}
