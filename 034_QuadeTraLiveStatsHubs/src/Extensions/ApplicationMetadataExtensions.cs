/*
 * Builds hub-facing language lists and version details from application metadata. The two language
 * methods filter SupportedLanguages by a different flag and then share GeLanguages to map each
 * entry.
 */
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Hubs.Extensions;

public static class ApplicationMetadataExtensions
{
    public static Language[] GetUserInterfaceLanguages(this IApplicationMetadata applicationMetadata)
    {
        return applicationMetadata.SupportedLanguages
            .Where(item => item.IsSupportedInUserInterface)
            .GeLanguages();
    }

    public static Language[] GetReportingLanguages(this IApplicationMetadata applicationMetadata)
    {
        return applicationMetadata.SupportedLanguages
            .Where(item => item.IsSupportedInReporting)
            .GeLanguages();
    }

    /// <summary>
    /// Output order follows SupportedLanguages. An empty selection yields an empty array, not null,
    /// and each language id also produces the .NET culture name.
    /// </summary>
    private static Language[] GeLanguages(this IEnumerable<LanguageConfiguration> selectedLanguages)
    {
        Language GetLanguage(LanguageConfiguration configuration)
        {
            return new Language
            {
                Id = configuration.LanguageId,
                CultureName = configuration.LanguageId.ToDotNetCultureName()
            };
        }

        return selectedLanguages.Select(GetLanguage).ToArray();
    }

    public static VersionInformation GetVersionInformation(this IApplicationMetadata applicationMetadata)
    {
        var versionInfo = applicationMetadata.VersionInfo;

        return new VersionInformation
        {
            ReleaseVersion = versionInfo.ReleaseVersion,
            FullVersion = versionInfo.FullVersion,
            BuildVersion = versionInfo.BuildVersion.ToString(),
            Commit = versionInfo.Commit,
            BuildTimestampUtc = versionInfo.BuildTimestampUtc,
        };
    }
}
