/*
 * Describes the ALTAVAN server build. Identity values such as the application id, display name,
 * auto-update folder, application type and upgrade code are fixed here. Theme, profile folder,
 * languages and language map are read from BasketballApplicationMetadata.Instance on every access.
 * The version comes from the base class, and the licence and flag properties keep their defaults.
 * Only one instance is created, and it is reached through Instance.
 */
using System;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Infrastructure;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN;

namespace QuadeTra.LiveStats.Basketball.Altavan.Server
{
    public class ServerBasketballApplicationMetadata : ApplicationMetadataBase, IBasketballApplicationMetadata
    {
        /// <summary>
        /// Initialised when the type is first used. The private constructor stops other code from
        /// creating more instances.
        /// </summary>
        public static IBasketballApplicationMetadata Instance { get; } = new ServerBasketballApplicationMetadata();

        public string ApplicationId { get; } = "LiveStats.Basketball.ALTAVAN.Electron";

        public string ApplicationDisplayName { get; } = "ALTAVAN LiveStats for Basketball";

        /// <summary>
        /// Expression-bodied, so each read goes to the shared basketball metadata instead of a
        /// value captured at construction.
        /// </summary>
        public string Theme => BasketballApplicationMetadata.Instance.Theme;

        public string ProfilePathDirectory => BasketballApplicationMetadata.Instance.ProfilePathDirectory;

        public string AutoUpdateDirectory { get; } = "ALTAVAN.Basketball.Electron";

        public ApplicationType ApplicationType { get; } = ApplicationType.LiveStats;

        public Guid UpgradeCode { get; } = new Guid("23DDBE0E-DB2F-4E54-BC9E-C5CF9669E616");

        /// <summary>
        /// Forwards to the version held by ApplicationMetadataBase.
        /// </summary>
        public VersionInformation VersionInfo => VersionInfoInternal;

        private ServerBasketballApplicationMetadata()
        {
        }

        /// <summary>
        /// The cast reads DefaultLanguage through the IApplicationMetadata interface of the shared
        /// basketball metadata.
        /// </summary>
        public LanguageDto DefaultLanguage => ((IApplicationMetadata)BasketballApplicationMetadata.Instance).DefaultLanguage;

        /// <summary>
        /// An explicit interface member that forwards to the base class's ProductGroup.
        /// </summary>
        string IApplicationMetadata.ProductGroup => ProductGroup;

        public LanguageConfiguration[] SupportedLanguages => BasketballApplicationMetadata.Instance.SupportedLanguages;

        /// <summary>
        /// These two properties have no setter or initialiser, so they always hold their
        /// default: false.
        /// </summary>

        public bool IsDevelopment { get; }

        public bool IsServer { get; }

        /// <summary>
        /// IsSupport likewise has no setter or initialiser and stays false.
        /// </summary>
        public bool IsSupport { get; }

        /// <summary>
        /// The constructor is empty and there is no setter or initialiser, so LicenseSource and
        /// LicensingProductId are always null.
        /// </summary>
        public string LicenseSource { get; }

        public string LicensingProductId { get; }

        public LanguageDto[] SupportedUserInterfaceLanguages => BasketballApplicationMetadata.Instance.SupportedUserInterfaceLanguages;

        public LanguageDto[] SupportedReportingLanguages => BasketballApplicationMetadata.Instance.SupportedReportingLanguages;
        
        public System.Collections.Generic.IReadOnlyDictionary<LanguageDto, string> LanguageMap => BasketballApplicationMetadata.Instance.LanguageMap;
    }
}
