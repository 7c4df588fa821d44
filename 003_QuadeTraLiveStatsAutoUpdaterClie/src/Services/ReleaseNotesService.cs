/*
 * Builds release-note lists by taking the released versions that have a release version string,
 * sorting them ascending, and selecting either the releases newer than a given version or those up
 * to and including a given version. The selection is reversed so the newest comes first,
 * optionally cut to a count, and passed to the release-notes provider. A count of -1, set by the
 * two-argument constructor, means no limit. Any failure after argument checks yields an empty
 * collection instead of an exception.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services
{
    [Obsolete("Use LambdaReleaseNotesService")]
    public class ReleaseNotesService : IReleaseNotesService
    {
        private readonly IReleaseNotesProvider releaseNotesProvider;
        private readonly IAutoUpdaterService autoUpdaterService;
        /// <summary>
        /// A value of -1 means unlimited, because the internal methods only apply Take when the
        /// count is zero or more.
        /// </summary>
        private readonly int countToShow;

        public ReleaseNotesService(IReleaseNotesProvider releaseNotesProvider,
            IAutoUpdaterService autoUpdaterService)
        {
            this.releaseNotesProvider = releaseNotesProvider;
            this.autoUpdaterService = autoUpdaterService;
            this.countToShow = -1;
        }

        public ReleaseNotesService(IReleaseNotesProvider releaseNotesProvider,
            IAutoUpdaterService autoUpdaterService, int countToShow)
            : this(releaseNotesProvider, autoUpdaterService)
        {
            if (countToShow < 0)
                throw new ArgumentOutOfRangeException("countToShow", countToShow, null);

            this.countToShow = countToShow;
        }

        /// <summary>
        /// The catch-all turns network, parsing or provider failures into an empty collection, so
        /// callers cannot tell "no notes" from "lookup failed".
        /// </summary>
        public async Task<ReleaseNotesCollection> GetReleaseNotesTillLatestVersion(Version fromVersion)
        {
            try
            {
                return await this.GetReleaseNotesTillLatestVersionInternal(fromVersion, this.countToShow);
            }
            catch
            {
                return new ReleaseNotesCollection();
            }
        }

        public async Task<ReleaseNotesCollection> GetReleaseNotesTillLatestVersion(Version fromVersion, int count)
        {
            // This check runs outside the try, so a negative count surfaces to the caller as a
            // faulted task instead of being swallowed into an empty result.
            if (count < 0)
                throw new ArgumentOutOfRangeException("count", "Count must non negative");

            try
            {
                return await this.GetReleaseNotesTillLatestVersionInternal(fromVersion, count);
            }
            catch
            {
                return new ReleaseNotesCollection();
            }
        }

        public async Task<ReleaseNotesCollection> GetReleaseNotesTillVersion(Version toVersion)
        {
            try
            {
                return await this.GetReleaseNotesTillVersionInternal(toVersion, this.countToShow);
            }
            catch
            {
                return new ReleaseNotesCollection();
            }
        }

        public async Task<ReleaseNotesCollection> GetReleaseNotesTillVersion(Version toVersion, int count)
        {
            if (count < 0)
                throw new ArgumentOutOfRangeException("count", "Count must non negative");

            try
            {
                return await this.GetReleaseNotesTillVersionInternal(toVersion, count);
            }
            catch
            {
                return new ReleaseNotesCollection();
            }
        }

        private async Task<ReleaseNotesCollection> GetReleaseNotesTillLatestVersionInternal(Version fromVersion, int count)
        {
            Version fromVersionFormatted = (fromVersion == null ? null : fromVersion.Normalize()) ?? new Version(0, 0, 0, 0);

            var releases = await this.GetOrderedVersions();
            if (releases.Length == 0)
                return new ReleaseNotesCollection();

            // Returns empty when the caller is already at or past the newest release. This also
            // guarantees FindIndex below finds a match.
            if (fromVersionFormatted >= releases.Last().Version)
                return new ReleaseNotesCollection();

            // This finds the first release at or above fromVersion and steps past it if it is an
            // exact match. For example, with releases [1.0, 1.2, 1.3, 1.5] and from 1.2, the index
            // is 1, then 2, and the count is 4-1-2+1 = 2, giving 1.3 and 1.5.
            var releaseIndex = Math.Max(Array.FindIndex(releases, v => v.Version >= fromVersionFormatted), 0);
            releaseIndex += releases[releaseIndex].Version == fromVersionFormatted ? 1 : 0;
            var releaseCount = releases.Length - 1 - releaseIndex + 1;

            var releasesToRetrieveNotesFor = releases
                .Skip(releaseIndex)
                .Take(releaseCount)
                .Select(v => v.ReleaseVersion)
                .Reverse();

            if (count >= 0)
                releasesToRetrieveNotesFor = releasesToRetrieveNotesFor.Take(count);

            var releaseNotes = await this.releaseNotesProvider.GetReleaseNotes(releasesToRetrieveNotesFor.ToArray());
            return releaseNotes;
        }

        private async Task<ReleaseNotesCollection> GetReleaseNotesTillVersionInternal(Version toVersion, int count)
        {
            Version toVersionFormatted = (toVersion == null ? null : toVersion.Normalize()) ?? new Version(0, 0, 0, 0);

            var releases = await this.GetOrderedVersions();
            if (releases.Length == 0)
                return new ReleaseNotesCollection();

            if (toVersionFormatted < releases.First().Version)
                return new ReleaseNotesCollection();

            var fromReleaseIndex = 0;
            // Selects the last release not above toVersion. For example, with [1.0, 1.2, 1.3, 1.5]
            // and to 1.4, the index is 2, so the count is 3 and the result reversed is 1.3, 1.2,
            // 1.0. The earlier check ensures a match exists.
            var toReleaseIndex = Array.FindLastIndex(releases, v => v.Version <= toVersionFormatted);

            var releaseCount = toReleaseIndex - fromReleaseIndex + 1;

            var releasesToRetrieveNotesFor = releases
                .Skip(fromReleaseIndex)
                .Take(releaseCount)
                .Select(v => v.ReleaseVersion)
                .Reverse();

            if (count >= 0)
                releasesToRetrieveNotesFor = releasesToRetrieveNotesFor.Take(count);

            var releaseNotes = await this.releaseNotesProvider.GetReleaseNotes(releasesToRetrieveNotesFor.ToArray());
            return releaseNotes;
        }

        /// <summary>
        /// Releases without a release version string are dropped because the provider is queried by
        /// that string. Sorting by Version gives the ascending order both selections rely on.
        /// </summary>
        private async Task<VersionDetails[]> GetOrderedVersions()
        {
            return (await this.autoUpdaterService.GetReleasedVersions())
                .Where(v => !string.IsNullOrEmpty(v.ReleaseVersion))
                .OrderBy(v => v.Version)
                .ToArray();
        }
    }
}
