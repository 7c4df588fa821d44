/*
 * Turns application metadata into hub-facing language lists and version information. The two
 * language methods differ only in which flag filters the configured languages. Both then build the
 * same Id and culture-name pairs through a shared private helper.
 */
using System.Linq;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.DataContracts;
using Language = QuadeTra.LiveStats.Hubs.ApplicationSupport.Language;
using VersionInformation = QuadeTra.LiveStats.Hubs.ApplicationSupport.VersionInformation;

namespace QuadeTra.LiveStats.Football.Hubs.Extensions;

internal static class ApplicationMetadataExtensions
{
    /// <summary>
    /// Keeps the configured order of languages. If no language has the flag set, the result is an
    /// empty array.
    /// </summary>
    public static Language[] GetUserInterfaceLanguages(this IApplicationMetadata applicationMetadata) =>
        applicationMetadata.SupportedLanguages.Where(item => item.IsSupportedInUserInterface).GeLanguages();
    
    public static Language[] GetReportingLanguages(this IApplicationMetadata applicationMetadata) =>
        applicationMetadata.SupportedLanguages.Where(item => item.IsSupportedInReporting).GeLanguages();
    
    /// <summary>
    /// Each Language gets the configured id plus a .NET culture name derived from that id. The
    /// local function keeps the mapping next to its only use.
    /// </summary>
    private static Language[] GeLanguages(this System.Collections.Generic.IEnumerable<LanguageConfiguration> selectedLanguages)
    {
        return selectedLanguages.Select(GetLanguage).ToArray();

        static Language GetLanguage(LanguageConfiguration configuration) =>
            new Language
            {
                Id = configuration.LanguageId,
                CultureName = configuration.LanguageId.ToDotNetCultureName()
            };
    }

    /// <summary>
    /// Copies the version fields across one to one. The build version is the only field converted,
    /// via ToString, into a string.
    /// </summary>
    public static VersionInformation GetVersionInformation(this IApplicationMetadata applicationMetadata)
    {
        var versionInfo = applicationMetadata.VersionInfo;
        return new VersionInformation
        {
            ReleaseVersion = versionInfo.ReleaseVersion,
            FullVersion = versionInfo.FullVersion,
            BuildVersion = versionInfo.BuildVersion.ToString(),
            Commit = versionInfo.Commit,
            BuildTimestampUtc = versionInfo.BuildTimestampUtc
        };
    }
}
