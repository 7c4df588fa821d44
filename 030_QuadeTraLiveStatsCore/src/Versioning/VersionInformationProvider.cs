/*
 * Builds version information for an assembly from three sources: its assembly version, its file
 * version attribute and its informational version attribute. The file version supplies the build
 * version, and a build timestamp derived from its build and revision numbers. The informational
 * version is split into a semantic version and, when present, a commit identifier taken from its
 * metadata. Missing or unparsable attributes leave the matching parts null.
 */
using System;
using System.Reflection;

namespace QuadeTra.LiveStats.Core.Versioning
{
    public sealed class VersionInformationProvider : IVersionInformationProvider
    {
        public VersionInformation GetAssemblyVersionInformation(Assembly assembly)
        {
            Version assemblyVersion = assembly.GetName().Version;
            string assemblySemanticVersion = $"{assemblyVersion.Major}.{assemblyVersion.Minor}";

            string assemblyFileVersion = assembly.GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version;
            GetBuildVersion(assemblyFileVersion, out Version buildVersion, out DateTime? buildTimestampUtc);

            string informationalVersion = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
            GetSemanticVersion(informationalVersion,
                out string semVer,
                out string commit);

            return new VersionInformation(
                assemblySemanticVersion,
                semVer,
                buildVersion ?? assemblyVersion,
                buildTimestampUtc,
                commit);
        }

        private static void GetBuildVersion(string fileVersion, out Version buildVersion, out DateTime? buildTimestampUtc)
        {
            buildTimestampUtc = Version.TryParse(fileVersion, out buildVersion)
                ? GetBuildTimestampFromVersion(buildVersion)
                : null;
        }

        private static DateTime? GetBuildTimestampFromVersion(Version version)
        {
            if (version.Build <= 0 || version.Revision <= 0)
            {
                return null;
            }

            DateTime y2000 = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Build 7000 and revision 1800 give 7000 days plus 3600 seconds, that is one hour into
            // the day 7000 days after the epoch.
            DateTime buildTimestamp = y2000
                .AddDays(version.Build)             // Build is #days since y2000.
                .AddSeconds(version.Revision * 2);  // Revision is #seconds elapsed during midnight hour/2.
            return buildTimestamp;
        }

        private static void GetSemanticVersion(string semanticVersionWithMetadata, out string semVer, out string commit)
        {
            semVer = null;
            commit = null;

            // A null or blank value leaves both semVer and commit null.
            if (string.IsNullOrWhiteSpace(semanticVersionWithMetadata)) return;

            // Splitting at the first '+' only, so "1.2.3+a+b" gives the version "1.2.3" and the
            // metadata "a+b".
            string[] parts = semanticVersionWithMetadata.Split(new[] { '+' }, 2);

            semVer = parts[0];
            if (parts.Length < 2) return;

            // NBGV stores SHA in the informational version as: '13.3.0+Branch.release-v13.3.Sha.abcdef01234567890abcdef01234567890'
            const string InformalSha = ".Sha.";

            string metaData = parts[1];
            // The commit is the whole text after the last marker; without a marker, commit stays
            // null while semVer is kept.
            int shaPartIndex = metaData.LastIndexOf(InformalSha, StringComparison.Ordinal);
            if (shaPartIndex != -1)
            {
                commit = metaData.Substring(shaPartIndex + InformalSha.Length);
            }
        }
    }
}
