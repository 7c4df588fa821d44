/*
 * Builds a VersionInformation from an assembly's name version, file version attribute and
 * informational version attribute. The file version supplies the build version and an encoded
 * timestamp; the informational version supplies the semantic version and commit. Missing or
 * unparsable parts stay null, except the build version, which falls back to the name version.
 */
namespace QuadeTra.LiveStats.Core.Versioning
{
    using System;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Provides access to version information generated at build time.
    /// </summary>
    public class VersionInformationProvider : IVersionInformationProvider
    {
        public VersionInformation GetAssemblyVersionInformation(Assembly assembly)
        {
            Version releaseVersionFull = assembly.GetName().Version;
            string releaseVersion = $"{releaseVersionFull.Major}.{releaseVersionFull.Minor}";

            string fileVersion = assembly.GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version;
            GetBuildVersion(fileVersion, out Version buildVersion, out DateTime? buildTimestampUtc);

            string semanticVersionWithMetadata = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
            GetSemanticVersion(semanticVersionWithMetadata, out string semVer, out string commit);

            // buildVersion is null when the file version was missing or unparsable, so the
            // assembly name version stands in.
            return new VersionInformation(releaseVersion, semVer, buildVersion ?? releaseVersionFull, buildTimestampUtc, commit);
        }

        private static void GetBuildVersion(string fileVersion, out Version buildVersion, out DateTime? buildTimestampUtc)
        {
            if (!Version.TryParse(fileVersion, out buildVersion))
            {
                buildTimestampUtc = null;
            }
            else
            {
                buildTimestampUtc = GetBuildTimestampFromVersion(buildVersion);
            }
        }

        private static DateTime? GetBuildTimestampFromVersion(Version version)
        {
            if (version.Build <= 0 || version.Revision <= 0)
            {
                return null;
            }

            // Extracts the build timestamp from the build and revision components of the version.
            DateTime baseDate = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Build counts days and Revision two-second steps from 2000-01-01 UTC; Build 1 with
            // Revision 1800 gives 2000-01-02T01:00:00Z.
            return baseDate.AddDays(version.Build).AddSeconds(version.Revision * 2d);
        }

        private static void GetSemanticVersion(string semanticVersionWithMetadata, out string semVer, out string commit)
        {
            semVer = null;
            commit = null;

            if (string.IsNullOrWhiteSpace(semanticVersionWithMetadata))
            {
                return;
            }

            // See https://docs.microsoft.com/en-us/nuget/reference/package-versioning
            //     https://semver.org/#spec-item-10
            string[] parts = semanticVersionWithMetadata.Split(new[] { '+' }, 2);
            // Splitting at the first '+' only, "5.5.203+Branch.main.Sha.abc" gives "5.5.203" and
            // "Branch.main.Sha.abc".
            semVer = parts[0];
            if (parts.Length < 2)
            {
                return;
            }

            string buildMetadata = parts[1];
            // The last ".Sha." wins and everything after it becomes the commit, here "abc";
            // without it the commit stays null.
            int commitIndex = buildMetadata.LastIndexOf(".Sha.", StringComparison.Ordinal);
            if (commitIndex != -1)
            {
                commit = buildMetadata.Substring(commitIndex + ".Sha.".Length);
            }
        }
    }
}
