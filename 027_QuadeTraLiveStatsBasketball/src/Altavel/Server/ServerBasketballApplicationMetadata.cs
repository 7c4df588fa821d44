/*
 * Describes the ALTAVEL Electron server application through a single shared instance. Its identity
 * values are fixed here, while the theme, profile directory and every language setting are read
 * through from BasketballApplicationMetadata.Instance on each access.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Infrastructure;
using QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.Server
{
    public class ServerBasketballApplicationMetadata : ApplicationMetadataBase, IBasketballApplicationMetadata
    {
        /// <summary>
        /// ApplicationId and AutoUpdateDirectory hold the same string.
        /// </summary>
        public string ApplicationId => "LiveStats.ALTAVEL.Electron";

        public string ApplicationDisplayName => "ALTAVEL LiveStats (Electron)";

        /// <summary>
        /// Explicit interface implementation that forwards to the ProductGroup member inherited
        /// from ApplicationMetadataBase.
        /// </summary>
        string IApplicationMetadata.ProductGroup => ProductGroup;

        public string Theme => BasketballApplicationMetadata.Instance.Theme;

        public string ProfilePathDirectory => BasketballApplicationMetadata.Instance.ProfilePathDirectory;

        public string AutoUpdateDirectory => "LiveStats.ALTAVEL.Electron";

        /// <summary>
        /// Set once from a fixed GUID, so the value is identical on every run.
        /// </summary>
        public Guid UpgradeCode { get; } = new Guid("A16CA702-D144-4AA6-8D59-BCE7B2714EF5");

        public ApplicationType ApplicationType => ApplicationType.LiveStats;

        /// <summary>
        /// Private, so outside code cannot construct it; Instance holds the one object created
        /// here.
        /// </summary>
        private ServerBasketballApplicationMetadata()
        {
        }

        public static IBasketballApplicationMetadata Instance { get; } = new ServerBasketballApplicationMetadata();

        public VersionInformation VersionInfo => VersionInfoInternal;

        /// <summary>
        /// The cast reaches DefaultLanguage through the IApplicationMetadata interface of the
        /// shared basketball metadata.
        /// </summary>
        public LanguageDto DefaultLanguage => ((IApplicationMetadata)BasketballApplicationMetadata.Instance).DefaultLanguage;

        public LanguageConfiguration[] SupportedLanguages => BasketballApplicationMetadata.Instance.SupportedLanguages;

        /// <summary>
        /// The next two properties are never assigned in this class, so they keep their default:
        /// false.
        /// </summary>

        public bool IsDevelopment { get; }

        public bool IsServer { get; }

        /// <summary>
        /// These get-only properties are never assigned either, so IsSupport stays false and both
        /// strings stay null.
        /// </summary>
        public bool IsSupport { get; }

        public string LicenseSource { get; }

        public string LicensingProductId { get; }

        public LanguageDto[] SupportedUserInterfaceLanguages => BasketballApplicationMetadata.Instance.SupportedUserInterfaceLanguages;

        public LanguageDto[] SupportedReportingLanguages => BasketballApplicationMetadata.Instance.SupportedReportingLanguages;

        public IReadOnlyDictionary<LanguageDto, string> LanguageMap => BasketballApplicationMetadata.Instance.LanguageMap;
    }
}
