using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.DataContracts;

using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL
{
    /// <inheritdoc cref="IApplicationMetadata"/>
    public class ApplicationMetadata : ApplicationMetadataBase, IApplicationMetadata
    {
        /// <inheritdoc cref="IApplicationMetadata"/>
        public static IApplicationMetadata Instance { get; } = new ApplicationMetadata();

        /// <inheritdoc cref="IApplicationMetadata"/>
        public string ApplicationId => "LiveStats.ALTAVEL";

        /// <inheritdoc cref="IApplicationMetadata"/>
        string IApplicationMetadata.ProductGroup => base.ProductGroup;

        /// <inheritdoc cref="IApplicationMetadata"/>
        public string ApplicationDisplayName => "ALTAVEL LiveStats";

        /// <inheritdoc cref="IApplicationMetadata"/>
        public string Theme => "altavel";

        /// <inheritdoc cref="IApplicationMetadata"/>
        public string ProfilePathDirectory => ApplicationId;

        /// <inheritdoc cref="IApplicationMetadata"/>
        public ApplicationType ApplicationType => ApplicationType.LiveStats;

        /// <inheritdoc cref="IApplicationMetadata"/>
        public string AutoUpdateDirectory => "LiveStats.ALTAVEL";

        /// <inheritdoc cref="IApplicationMetadata.UpgradeCode"/>
        public Guid UpgradeCode { get; } = new Guid(
                    0x34bb6c38, 0xa5ad, 0x455f, 0xb4, 0x12, 0xfd, 0x65, 0x9f, 0x8b, 0x6d, 0xdf);

        /// <inheritdoc cref="IApplicationMetadata.DefaultLanguage"/>
        public LanguageDto DefaultLanguage { get; } = LanguageDto.Default;

        /// <inheritdoc cref="IApplicationMetadata.VersionInfo"/>
        VersionInformation IApplicationMetadata.VersionInfo => base.VersionInfo;

        /// <inheritdoc cref="IApplicationMetadata.SupportedUserInterfaceLanguages"/>
        public LanguageDto[] SupportedUserInterfaceLanguages { get; } = new[]
        {
            // English
            new LanguageDto("en", "us"),

            // French
            new LanguageDto("fr", "fr"),

            // Spanish
            new LanguageDto("es", "es"),

            // Russian
            new LanguageDto("ru", "ru"),

            // Chinese
            new LanguageDto("zh", "TW"),

            // Turkish
            new LanguageDto("tr", "tr")
        };

        /// <inheritdoc cref="IApplicationMetadata.SupportedReportingLanguages"/>
        public LanguageDto[] SupportedReportingLanguages { get; } = new[]
        {
            // English
            new LanguageDto("en", "us"),

            // French
            new LanguageDto("fr", "fr"),

            // Spanish
            new LanguageDto("es", "es"),

            // Russian
            new LanguageDto("ru", "ru")
        };

        /// <inheritdoc cref="IApplicationMetadata"/>
        public IReadOnlyDictionary<LanguageDto, string> LanguageMap { get; }
    }
}
