using System;
using System.Collections.Generic;
using System.Linq;

using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Core.Extensions;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL
{
    /// <summary>
    /// Altavel application metadata.
    /// </summary>
    public class BasketballApplicationMetadata : ApplicationMetadataBase, IBasketballApplicationMetadata
    {
        /// <summary>
        /// Gets the application id.
        /// </summary>
        public string ApplicationId
        {
            get
            {
                // Also used as the profile directory name, so changing it moves where profiles are
                // looked up.
                return "LiveStats.ALTAVEL";
            }
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public string ApplicationDisplayName
        {
            get
            {
                return "ALTAVEL LiveStats";
            }
        }

        /// <summary>
        /// Gets the application theme.
        /// </summary>
        public string Theme
        {
            get
            {
                return "altavel";
            }
        }

        /// <summary>
        /// Gets the profiles path directory.
        /// </summary>
        public string ProfilePathDirectory
        {
            get
            {
                // Follows ApplicationId, so the two always stay equal.
                return this.ApplicationId;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public ApplicationType ApplicationType
        {
            get
            {
                // Always LiveStats for this application.
                return ApplicationType.LiveStats;
            }
        }

        /// <summary>
        /// Gets the auto update directory.
        /// </summary>
        public string AutoUpdateDirectory
        {
            get
            {
                // Kept equal to ApplicationId. The environment reader appends it and a trailing
                // slash to the auto-updater runner base URI to form the auto-update location.
                return "LiveStats.ALTAVEL";
            }
        }

        /// <summary>
        /// Gets the version info.
        /// </summary>
        public new Core.Versioning.VersionInformation VersionInfo
        {
            get
            {
                // Hides the base VersionInfo member and exposes the base class's internal version
                // information through this type.
                return base.VersionInfoInternal;
            }
        }

        /// <summary>
        /// Gets the upgrade code.
        /// </summary>
        public Guid UpgradeCode { get; } = new Guid("FABD64B0-5E37-4229-9965-DD387FF8D095");

        /// <summary>
        /// Gets the default language.
        /// Specified as language culture code separated by a hyphen, for example nl-BE for Dutch (Belgium).
        /// </summary>
        public LanguageDto DefaultLanguage { get; } = LanguageDto.English;

        /// <summary>
        /// Gets the supported languages.
        /// Specified as language culture code separated by a hyphen, for example nl-BE for Dutch (Belgium).
        /// </summary>
        public LanguageConfiguration[] SupportedLanguages { get; } =
            {
                new LanguageConfiguration(LanguageDto.English, true, true),
                new LanguageConfiguration(LanguageDto.French, true, true),
                new LanguageConfiguration(LanguageDto.Russian, true, true),
                new LanguageConfiguration(LanguageDto.Polish, true, true),
                new LanguageConfiguration(LanguageDto.Slovak, true, true),
                new LanguageConfiguration(LanguageDto.Spanish, true, true),
                new LanguageConfiguration(LanguageDto.Lithuanian, true, true),
                new LanguageConfiguration(LanguageDto.Persian, true, true)
            };

        /// <summary>
        /// Gets a value indicating whether this instance is development.
        /// </summary>
        public bool IsDevelopment
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is server.
        /// </summary>
        public bool IsServer
        {
            get
            {
                return false;
            }
        }

        public bool IsSupport { get; }
        public string LicenseSource { get; }
        public string LicensingProductId { get; }

        /// <summary>
        /// Gets supported user interface culture codes.
        /// </summary>
        /// <value>
        /// The supported user interface culture codes.
        /// </value>
        public LanguageDto[] SupportedUserInterfaceLanguages
        {
            get
            {
                // Built from SupportedLanguages on every call, in the same order, so the two lists
                // cannot drift apart.
                return this.SupportedLanguages.Select(x => x.LanguageId).ToArray();
            }
        }

        /// <summary>
        /// Gets supported reporting language codes.
        /// </summary>
        /// <value>
        /// The supported reporting language culture codes.
        /// </value>
        public LanguageDto[] SupportedReportingLanguages
        {
            get
            {
                // Only languages flagged IsSupportedInReporting are returned. All entries are
                // currently flagged, so this matches the user interface list.
                return this.SupportedLanguages.Where(x => x.IsSupportedInReporting).Select(x => x.LanguageId).ToArray();
            }
        }

        /// <summary>
        /// Gets the mapping between languages and resource file extensions.
        /// e.g. Arabic => "ar"
        /// </summary>
        public IReadOnlyDictionary<LanguageDto, string> LanguageMap
        {
            get
            {
                // A new dictionary is built on every call, mapping each language to its .NET
                // culture name.
                return this.SupportedLanguages.ToDictionary(x => x.LanguageId, x => x.LanguageId.ToDotNetCultureName());
            }
        }

        /// <summary>
        /// The instance.
        /// </summary>
        public static IBasketballApplicationMetadata Instance { get; } = new BasketballApplicationMetadata();

        string IApplicationMetadata.ProductGroup
        {
            get
            {
                // The explicit interface implementation forwards to the base class value
                // unchanged.
                return base.ProductGroup;
            }
        }
    }
}
