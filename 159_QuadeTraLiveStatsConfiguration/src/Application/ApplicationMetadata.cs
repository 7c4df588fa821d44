/*
 * Holds the application's identity, version, language and licensing settings in one immutable
 * object behind IApplicationMetadata, and keeps one instance for the whole process. GetOrCreate
 * builds that instance on its first call and stores it in the static Instance property. Later
 * calls return the stored object and ignore all their arguments. The constructor parses the
 * upgrade code string into a Guid. IsDevelopment checks the build version against a fixed marker
 * version. LanguageConfiguration records, for one language, whether it can be used in the
 * interface and in reports.
 */
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Configuration.Application
{
    using QuadeTra.LiveStats.Utils;

    public interface IApplicationMetadata
    {
        public string ApplicationId { get; }
        public string ApplicationDisplayName { get; }

        public ApplicationType ApplicationType { get; }
        
        public string ProductGroup { get; }
        public string LicenseSource { get; }

        public VersionInformation VersionInfo { get; }
        
        public Guid UpgradeCode { get; }

        public LanguageDto DefaultLanguage { get; }
        public LanguageConfiguration[] SupportedLanguages { get; }
        public IReadOnlyDictionary<LanguageDto, string> LanguageMap { get; }

        public bool IsDevelopment { get; }

        public bool IsServer { get; }
        public bool IsSupport { get; }

        public string LicensingProductId { get; }
    }

    public enum ApplicationType
    {
        LiveStats = 1,
        Scoresheet = 2,
    }

    public sealed class ApplicationMetadata : IApplicationMetadata
    {
        public string ApplicationId { get; }

        public string ApplicationDisplayName { get; }

        public ApplicationType ApplicationType { get; private set; } 

        /// <summary>
        /// Fixed for every instance; no constructor argument can change it.
        /// </summary>
        public string ProductGroup => "LiveStats";
        
        public string LicenseSource { get; }


        private readonly Version _developmentVersion = new Version(999, 999, 999, 999);


        public VersionInformation VersionInfo { get; }

        public Guid UpgradeCode { get; }
        
        public LanguageDto DefaultLanguage { get; }
        public LanguageConfiguration[] SupportedLanguages { get; }
        public IReadOnlyDictionary<LanguageDto, string> LanguageMap { get; }

        public bool IsServer { get; }
        public bool IsSupport { get; }

        public string LicensingProductId { get; }


        public ApplicationMetadata(string applicationId, string applicationDisplayName, ApplicationType applicationType, VersionInformation versionInfo, string upgradeCode, 
            LanguageDto defaultLanguage, LanguageConfiguration[] supportedLanguages, IReadOnlyDictionary<LanguageDto, string> languageMap, bool isServer, bool isSupport, 
            string licenseSource, string licensingProductId)
        {
            ApplicationId = applicationId;
            ApplicationDisplayName = applicationDisplayName;
            ApplicationType = applicationType;
            VersionInfo = versionInfo;
            // new Guid throws on a null string or one not in a GUID format, so construction fails
            // instead of storing a bad code.
            UpgradeCode = new Guid(upgradeCode);
            DefaultLanguage = defaultLanguage;
            SupportedLanguages = supportedLanguages;
            LanguageMap = languageMap;
            IsServer = isServer;
            IsSupport = isSupport;
            LicenseSource = licenseSource;
            LicensingProductId = licensingProductId;
        }

        public bool IsDevelopment => _developmentVersion == VersionInfo.BuildVersion;



        /// <summary>
        /// Null until GetOrCreate first runs; the private setter leaves GetOrCreate as the only
        /// place that assigns it.
        /// </summary>
        public static IApplicationMetadata Instance { get; private set; }

        /**
         * Retrieves the application metadata instance, creating it on first use
         */
        public static IApplicationMetadata GetOrCreate(string applicationId, string applicationDisplayName, ApplicationType applicationType,
            string upgradeCode, LanguageDto defaultLanguage,
            LanguageConfiguration[] supportedLanguages, IReadOnlyDictionary<LanguageDto, string> languageMap,
            VersionInformation versionInformation, bool isServer, bool isSupport, string licenseSource,
            string licensingProductId)
        {
            // Once set, the instance is returned as is, even when these arguments differ from
            // those of the first call.
            if (Instance != null)
            {
                return Instance;
            }

            // The constructor takes versionInformation before upgradeCode, unlike this method's
            // parameter order, so the arguments are reordered here.
            Instance = new ApplicationMetadata(applicationId, applicationDisplayName, applicationType, versionInformation, upgradeCode, defaultLanguage, supportedLanguages, languageMap, isServer, isSupport, licenseSource, licensingProductId);

            return Instance;
        }
    }

    /// <summary>
    /// One entry of SupportedLanguages, with separate flags for user interface and reporting use.
    /// </summary>
    public sealed class LanguageConfiguration
    {
        public LanguageDto LanguageId { get; }
        public bool IsSupportedInUserInterface { get; }
        public bool IsSupportedInReporting { get; }

        public LanguageConfiguration(LanguageDto languageId, bool isSupportedInUserInterface, bool isSupportedInReporting)
        {
            LanguageId = languageId;
            IsSupportedInUserInterface = isSupportedInUserInterface;
            IsSupportedInReporting = isSupportedInReporting;
        }
    }
}
