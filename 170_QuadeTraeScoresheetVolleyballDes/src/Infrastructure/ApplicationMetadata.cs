/*
 * Supplies the application's metadata as one cached IApplicationMetadata object. The first read of
 * Instance builds it: version information comes from the assembly running this code, English is
 * declared the only language (for both UI and reporting) and the default, and these go with the
 * configured league to the base class. Later reads return the stored object. The explicit
 * interface members forward each property to the base class implementation.
 */
using System;
using System.Reflection;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Infrastructure
{
    internal sealed class ApplicationMetadata : ApplicationMetadataBase, IApplicationMetadata
    {
        private static IApplicationMetadata _instance;

        /// <summary>
        /// Every read goes through CreateInstance, but only the first read does the building work.
        /// </summary>
        internal static IApplicationMetadata Instance => CreateInstance();

        private ApplicationMetadata(VersionInformation versionInfo, LanguageConfiguration[] supportedLanguages, LanguageDto defaultLanguage)
            : base(AppConfig.League, versionInfo, supportedLanguages, defaultLanguage)
        {
        }

        private static IApplicationMetadata CreateInstance()
        {
            if (_instance != null)
            {
                return _instance;
            }

            var assemblyInfoProvider = new VersionInformationProvider();
            // Reads the version data of the assembly that contains this class.
            var versionInfo = assemblyInfoProvider.GetAssemblyVersionInformation(Assembly.GetExecutingAssembly());
            var supportedLanguages = new[]
            {
                new LanguageConfiguration(
                    languageId: LanguageDto.English,
                    isSupportedInUserInterface: true,
                    isSupportedInReporting: true)
            };

            _instance = new ApplicationMetadata(versionInfo, supportedLanguages, LanguageDto.English);

            return _instance;
        }
        
        /// <summary>
        /// These explicit implementations route interface calls to the base members, so callers
        /// holding the interface see the base values.
        /// </summary>
        string IApplicationMetadata.ApplicationId => base.ApplicationId;
        string IApplicationMetadata.ApplicationDisplayName => base.ApplicationDisplayName;
        string IApplicationMetadata.ProductGroup => base.ProductGroup;
        VersionInformation IApplicationMetadata.VersionInfo => base.VersionInfo;
        Guid IApplicationMetadata.UpgradeCode => base.UpgradeCode;
        LanguageDto IApplicationMetadata.DefaultLanguage => base.DefaultLanguage;
        LanguageConfiguration[] IApplicationMetadata.SupportedLanguages => base.SupportedLanguages;
        bool IApplicationMetadata.IsDevelopment => base.IsDevelopment;
        bool IApplicationMetadata.IsDesktopBuild => base.IsDesktopBuild;
        bool IApplicationMetadata.IsDockerEnvironment => base.IsDockerEnvironment;
    }
}
