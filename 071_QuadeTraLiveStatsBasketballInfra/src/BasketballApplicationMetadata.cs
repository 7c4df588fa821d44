/*
 * Holds the basketball application's fixed identity, update directory and language settings, and
 * exposes them as one shared instance. The constructor is private, so Instance is the only way to
 * get the object; the environment factory and the game-file serializer's error message both read
 * it there. Every language list and the language map hold only American English, which maps to the
 * culture name "en-US".
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN
{
    public class BasketballApplicationMetadata : ApplicationMetadataBase, IBasketballApplicationMetadata
    {
        public string ApplicationId => "LiveStats.Basketball.ALTAVAN";
        public string ApplicationDisplayName => "ALTAVAN LiveStats for Basketball";
        public string Theme => "altavan";
        /// <summary>
        /// The profile directory reuses the application id, so changing ApplicationId also changes
        /// the profile directory name.
        /// </summary>
        public string ProfilePathDirectory => ApplicationId;
        public ApplicationType ApplicationType => ApplicationType.LiveStats;
        /// <summary>
        /// DefaultEnvironmentConfigurationReader appends this directory and a slash to the runner
        /// base address to build the update address.
        /// </summary>
        public string AutoUpdateDirectory => "ALTAVAN.Basketball.Electron";
        public System.Guid UpgradeCode { get; } = new System.Guid("AEF816D7-CE40-46ED-95A3-6325BD2C42F6");

        private BasketballApplicationMetadata()
        {
        }

        /// <summary>
        /// Exposes the version held by the base class under the name the interface uses.
        /// </summary>
        public QuadeTra.LiveStats.Core.Versioning.VersionInformation VersionInfo => this.VersionInfoInternal;

        /// <summary>
        /// 'new' hides the base class's Instance with one typed as the basketball interface. It is
        /// built once, when the type is first initialised.
        /// </summary>
        public new static IBasketballApplicationMetadata Instance { get; } = new BasketballApplicationMetadata();

        public LanguageDto DefaultLanguage { get; } = LanguageDto.EnglishAmerican;
        public LanguageDto[] SupportedUserInterfaceLanguages { get; } = new[]
        {
            LanguageDto.EnglishAmerican,
        };
        public LanguageDto[] SupportedReportingLanguages { get; } = new[]
        {
            LanguageDto.EnglishAmerican,
        };
        public IReadOnlyDictionary<LanguageDto, string> LanguageMap { get; } = new Dictionary<LanguageDto, string>
        {
            { LanguageDto.EnglishAmerican, "en-US" },
        };
        public LanguageConfiguration[] SupportedLanguages { get; } = { new LanguageConfiguration(LanguageDto.EnglishAmerican, true, true) };
        public bool IsDevelopment { get; }
        public bool IsServer { get; }
        public bool IsSupport { get; }
        public string LicenseSource { get; }
        public string LicensingProductId { get; }

        /// <summary>
        /// This explicit implementation answers callers that use the IApplicationMetadata interface
        /// with the base class's ProductGroup.
        /// </summary>
        string IApplicationMetadata.ProductGroup => base.ProductGroup;
    }
}
