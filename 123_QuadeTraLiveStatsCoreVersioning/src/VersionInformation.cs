namespace QuadeTra.LiveStats.Core.Versioning
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Describes the version information about an executable binary (e.g. .dll or .exe).
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class VersionInformation
    {
        /// <summary>
        /// Gets the release version (e.g. 5.5).
        /// </summary>
        public string ReleaseVersion { get; }

        /// <summary>
        /// Gets the full version (e.g. 5.5.203).
        /// </summary>
        public string FullVersion { get; }

        /// <summary>
        /// Gets the build version (e.g. 5.5.203.164).
        /// </summary>
        public Version BuildVersion { get; }

        /// <summary>
        /// Gets the build timestamp in UTC (e.g. 2020-09-10T10:40:00Z).
        /// </summary>
        public DateTime? BuildTimestampUtc { get; }

        /// <summary>
        /// Gets the source control revision/Git commit hash (e.g. 310c3a11ca9dbdb70527557dd3a851ab04b20c31).
        /// </summary>
        public string Commit { get; }

        /// <summary>
        /// Stores each value exactly as passed, with no validation. Any argument may be null; the
        /// provider passes null release and commit parts when the assembly lacks the matching
        /// attributes. BuildTimestampUtc is null when the build number carries no timestamp.
        /// </summary>
        public VersionInformation(string releaseVersion, string fullVersion, Version buildVersion,
            DateTime? buildTimestampUtc, string commit)
        {
            ReleaseVersion = releaseVersion;
            FullVersion = fullVersion;
            BuildVersion = buildVersion;
            BuildTimestampUtc = buildTimestampUtc;
            Commit = commit;
        }
    }
}
