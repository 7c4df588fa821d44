/*
 * Turns application metadata into contract shapes for clients. Two methods filter the supported
 * languages by their UI or reporting flag and map each one to a Language with a culture name. A
 * third copies version details into a contract object.
 */
namespace QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata
{
    using System.Collections.Generic;
    using System.Linq;

    using QuadeTra.LiveStats.DataContracts;
    using QuadeTra.LiveStats.Hubs.ApplicationSupport;

    public static class ApplicationMetadataExtensions
    {
        public static Language[] GetUserInterfaceLanguages(this IApplicationMetadata applicationMetadata)
            => applicationMetadata.SupportedLanguages
                                  .Where(item => item.IsSupportedInUserInterface)
                                  .GeLanguages();

        public static Language[] GetReportingLanguages(this IApplicationMetadata applicationMetadata)
            => applicationMetadata.SupportedLanguages
                                  .Where(item => item.IsSupportedInReporting)
                                  .GeLanguages();

        /// <summary>
        /// Keeps input order; if no configuration passes the filter, the result is an empty array
        /// rather than null.
        /// </summary>
        private static Language[] GeLanguages(this IEnumerable<LanguageConfiguration> selectedLanguages)
            => selectedLanguages
               .Select(configuration => new Language
                                        {
                                            Id = configuration.LanguageId,
                                            CultureName = configuration.LanguageId.ToDotNetCultureName()
                                        })
               .ToArray();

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
}
