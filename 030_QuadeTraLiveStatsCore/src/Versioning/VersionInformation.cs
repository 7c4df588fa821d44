/*
 * Read-only holder of build version details. The constructor stores each value as given, including
 * nulls, without validation, and get-only properties expose them.
 */
using System;

namespace QuadeTra.LiveStats.Core.Versioning
{
    public sealed class VersionInformation
    {
        public string ReleaseVersion { get; }

        public string FullVersion { get; }

        public Version BuildVersion { get; }

        /// <summary>
        /// Nullable, so a build without a recorded time carries null rather than a default date.
        /// </summary>
        public DateTime? BuildTimestampUtc { get; }

        public string Commit { get; }

        public VersionInformation(string releaseVersion,
                                  string fullVersion,
                                  Version buildVersion,
                                  DateTime? buildTimestampUtc,
                                  string commit)
        {
            ReleaseVersion = releaseVersion;
            FullVersion = fullVersion;
            BuildVersion = buildVersion;
            BuildTimestampUtc = buildTimestampUtc;
            Commit = commit;
        }
    }
}
