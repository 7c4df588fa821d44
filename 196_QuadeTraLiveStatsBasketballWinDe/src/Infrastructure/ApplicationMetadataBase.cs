/*
 * Builds a VersionInformation once per instance from the calling assembly's attributes. It
 * produces a Major.Minor release version and a build version taken from the file version
 * attribute, or else the assembly version. A build timestamp is decoded from that build version,
 * and a full semantic version and commit are split out of the informational version. Derived
 * classes get VersionInfo filled in by this constructor.
 */
using QuadeTra.LiveStats.Core.Versioning;
using System;
using System.Reflection;
using QuadeTra.LiveStats.Basketball.Configuration;


namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    public abstract class ApplicationMetadataBase
    {
        public string ProductGroup => "LiveStats";

        public VersionInformation VersionInfo { get; }

        protected ApplicationMetadataBase()
        {
            // GetCallingAssembly is evaluated here, so the versions come from the assembly whose
            // code called this constructor, not necessarily this base class's assembly.
            VersionInfo = GetAssemblyVersionInformation(Assembly.GetCallingAssembly());
        }

        private static VersionInformation GetAssemblyVersionInformation(Assembly assembly)
        {
            var assemblyVersion = assembly.GetName().Version;
            var releaseVersion = $"{assemblyVersion.Major}.{assemblyVersion.Minor}";
            DateTime? buildTimestampUtc = null;
            string fullVersion = null;
            string commit = null;

            Version buildVersion = null;

            var fileVersionAttribute = assembly.GetCustomAttribute<AssemblyFileVersionAttribute>();
            if (fileVersionAttribute != null)
            {
                // If the attribute text does not parse, buildVersion stays null and the next line
                // falls back to the assembly version.
                Version.TryParse(fileVersionAttribute.Version, out buildVersion);
            }

            buildVersion ??= assemblyVersion;
            InitializeBuildVersion(buildVersion, ref buildTimestampUtc);

            var versionAttribute = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            if (versionAttribute != null)
            {
                InitializeSemanticVersion(versionAttribute.InformationalVersion, ref fullVersion, ref commit);
            }

            return new VersionInformation(releaseVersion, fullVersion, buildVersion, buildTimestampUtc, commit);
        }

        private static void InitializeBuildVersion(Version version, ref DateTime? buildTimestampUtc)
        {
            // No timestamp is produced when either the build or revision part is zero or unset
            // (-1), leaving buildTimestampUtc null.
            if (version.Build <= 0 || version.Revision <= 0) return;

            // zero time base on VS online build process
            // seconds = revision * 2
            var epoch = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Build counts days and revision counts two-second steps: build 10 and revision 30
            // give the epoch plus 10 days and 60 seconds.
            buildTimestampUtc = epoch.AddDays(version.Build).AddSeconds(version.Revision * 2);
        }

        private static void InitializeSemanticVersion(string semanticVersionWithMetadata, ref string fullVersion, ref string commit)
        {
            if (string.IsNullOrWhiteSpace(semanticVersionWithMetadata)) return;

            // Splitting into at most two parts keeps any later '+' inside the metadata:
            // 1.2.3+Branch.main.Sha.abc gives full version 1.2.3 and metadata Branch.main.Sha.abc.
            var versionParts = semanticVersionWithMetadata.Split(new[] { '+' }, 2);
            fullVersion = versionParts[0];

            if (versionParts.Length < 2) return;

            var buildMetadata = versionParts[1];
            // The last .Sha. marker wins and everything after it becomes the commit, so the
            // example above yields abc. Without a marker, commit stays null.
            var shaPosition = buildMetadata.LastIndexOf(".Sha.", StringComparison.Ordinal);
            if (shaPosition != -1)
            {
                commit = buildMetadata.Substring(shaPosition + ".Sha.".Length);
            }
        }
    }
}
