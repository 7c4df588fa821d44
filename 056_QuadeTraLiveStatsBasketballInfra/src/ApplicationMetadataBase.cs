/*
 * Builds version information from the assembly whose code called the constructor. The release
 * version is the assembly's major.minor. The build version comes from the file version attribute
 * when that attribute parses, and from the assembly version otherwise. A build timestamp is
 * derived from the build version's build and revision numbers. A semantic version and a commit sha
 * are split out of the informational version attribute.
 */
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Core.Versioning;
using System;
using System.Reflection;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public abstract class ApplicationMetadataBase
    {
        public string ProductGroup => "LiveStats";

        protected VersionInformation VersionInfoInternal { get; }

        protected ApplicationMetadataBase()
        {
            VersionInfoInternal = GetAssemblyVersionInformation(Assembly.GetCallingAssembly());
        }

        private static VersionInformation GetAssemblyVersionInformation(Assembly assembly)
        {
            Version assemblyVersion = assembly.GetName().Version;
            // Assembly version 3.7.1200.15 gives the release "3.7".
            string releaseVersion = $"{assemblyVersion.Major}.{assemblyVersion.Minor}";
            Version fileVersion = null;

            var fileVersionAttribute = assembly.GetCustomAttribute<AssemblyFileVersionAttribute>();
            if (fileVersionAttribute != null)
            {
                // If the attribute text does not parse, fileVersion stays null and the assembly
                // version is used as the build version instead.
                Version.TryParse(fileVersionAttribute.Version, out fileVersion);
            }

            string semanticRelease = releaseVersion;
            string sha = string.Empty;
            var informationalVersionAttribute = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            // A blank attribute yields (null, null), which replaces the release-version default
            // for the semantic version.
            if (informationalVersionAttribute != null)
            {
                (semanticRelease, sha) =
                    GetSemanticVersionDetails(informationalVersionAttribute.InformationalVersion);
            }

            var buildVersion = fileVersion ?? assemblyVersion;
            return new VersionInformation(releaseVersion, semanticRelease, buildVersion, GetBuildTimestampUtc(buildVersion), sha);
        }

        private static DateTime GetBuildTimestampUtc(Version version)
        {
            DateTime baseDate = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Build counts days after the base date and revision counts two-second steps. For
            // example, build 100 with revision 1800 gives the base date plus 100 days and one
            // hour.
            return baseDate.AddDays(version.Build).AddSeconds(2 * version.Revision);
        }

        private static (string semanticVersion, string sha) GetSemanticVersionDetails(string semanticVersionWithMetadata)
        {
            if (string.IsNullOrWhiteSpace(semanticVersionWithMetadata))
            {
                return (null, null);
            }

            const char buildMetadataPrefix = '+';
            const string gitSourceLinkShaPrefix = ".Sha.";

            // Splits at the first '+' only. For example, "3.7.0+build.5.Sha.abc123" gives the
            // version "3.7.0" and the metadata "build.5.Sha.abc123".
            var parts = semanticVersionWithMetadata.Split(new[] { buildMetadataPrefix }, 2);
            var semanticVersion = parts[0];

            if (parts.Length < 2)
            {
                return (semanticVersion, null);
            }

            var buildMetadata = parts[1];
            // The last ".Sha." marker wins, and the sha is everything after it, "abc123" in the
            // example above. Without a marker the sha is null.
            var shaIndex = buildMetadata.LastIndexOf(gitSourceLinkShaPrefix, StringComparison.Ordinal);
            if (shaIndex != -1)
            {
                var sha = buildMetadata.Substring(shaIndex + gitSourceLinkShaPrefix.Length);
                return (semanticVersion, sha);
            }

            return (semanticVersion, null);
        }
    }
}
