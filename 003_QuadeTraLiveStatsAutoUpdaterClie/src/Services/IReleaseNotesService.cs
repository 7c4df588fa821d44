/*
 * Contract for fetching release notes over a version range, either from a given version up to the
 * latest or up to a given version, each optionally capped at a count.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services
{
    public interface IReleaseNotesService
    {
        Task<ReleaseNotesCollection> GetReleaseNotesTillLatestVersion(Version fromVersion);
        Task<ReleaseNotesCollection> GetReleaseNotesTillLatestVersion(Version fromVersion, int count);

        Task<ReleaseNotesCollection> GetReleaseNotesTillVersion(Version toVersion);
        Task<ReleaseNotesCollection> GetReleaseNotesTillVersion(Version toVersion, int count);
    }
}
