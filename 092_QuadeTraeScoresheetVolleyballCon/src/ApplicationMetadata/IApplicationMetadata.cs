/*
 * Read-only view of application identity, version, languages and runtime flags.
 * ApplicationMetadataBase supplies the members, and ApplicationMetadataExtensions builds its
 * client-facing language and version data on top of it.
 */
namespace QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata
{
    using System;

    using QuadeTra.LiveStats.Core.Versioning;
    using QuadeTra.LiveStats.DataContracts;

    public interface IApplicationMetadata
    {
        string ApplicationId { get; }

        string ApplicationDisplayName { get; }

        string ProductGroup { get; }

        VersionInformation VersionInfo { get; }

        Guid UpgradeCode { get; }

        LanguageDto DefaultLanguage { get; }

        LanguageConfiguration[] SupportedLanguages { get; }

        bool IsDevelopment { get; }

        bool IsDesktopBuild { get; }

        bool IsDockerEnvironment { get; }
    }
}
