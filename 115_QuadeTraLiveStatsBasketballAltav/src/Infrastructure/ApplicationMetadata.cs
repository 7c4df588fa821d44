using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure {
    public class ApplicationMetadata : ApplicationMetadataBase, IBasketballApplicationMetadata {
        /// <summary>
        /// One shared instance, built at type initialization and exposed through the basketball
        /// metadata interface.
        /// </summary>
        public static IBasketballApplicationMetadata Instance { get; } = new ApplicationMetadata(); 

        /// <summary>
        /// Explicit implementations forward to the base members for callers that hold
        /// IApplicationMetadata.
        /// </summary>
        string IApplicationMetadata.ProductGroup => base.ProductGroup;

        VersionInformation IApplicationMetadata.VersionInfo => base.VersionInfo;

        public string ApplicationId => "LiveStats.ALTAVEL";
        public string ApplicationDisplayName => "ALTAVEL LiveStats";
        public ApplicationType ApplicationType => ApplicationType.LiveStats;
        public string Theme => "altavel";
        /// <summary>
        /// The profile folder, auto-update directory, license source and licensing product id all
        /// reuse ApplicationId, so changing it moves all four together.
        /// </summary>
        public string ProfilePathDirectory => ApplicationId;
        public string AutoUpdateDirectory => ApplicationId;
        public string LicenseSource => ApplicationId;
        public string LicensingProductId => ApplicationId;
        /// <summary>
        /// These have no setter or initializer, so SupportedLanguages stays null and the three
        /// flags stay false for this app.
        /// </summary>
        public LanguageConfiguration[] SupportedLanguages { get; }
        public bool IsDevelopment { get; }
        public bool IsServer { get; }
        public bool IsSupport { get; }
        /// <summary>
        /// "D" requires the hyphenated 32-digit form; malformed text throws FormatException during
        /// type initialization.
        /// </summary>
        public Guid UpgradeCode { get; } = Guid.ParseExact("b985959a-d545-44ad-9f3c-a889c01f0d42", "D");

        /// <summary>
        /// The default language for the application. English is the fallback language for all clients.
        /// </summary>
        public LanguageDto DefaultLanguage { get; } = LanguageDto.English;

        /// <summary>
        /// The languages for which UI string have been translated.
        /// If we add a language here in the future we should take care to remove them from the list if we don't anticipate
        /// that all UI strings will be translated in time for release.
        /// </summary>
        public LanguageDto[] SupportedUserInterfaceLanguages { get; } = new [] { LanguageDto.English, LanguageDto.French, LanguageDto.Spanish, LanguageDto.Portuguese, LanguageDto.Italian };

        /// <summary>
        /// The languages which are permissible for event commentary and play-by-play.
        /// This includes languages used or plausible for international ALTAVEL events of comparable status to the ALTAVEL World Cup or Olympic Games.
        /// (The reporting service doesn't depend on this specifically for translation, it is merely reporting the original value in a way
        /// the reporting service can handle.)
        /// </summary>
        public LanguageDto[] SupportedReportingLanguages { get; } = new [] { LanguageDto.Arabic, LanguageDto.Chinese, LanguageDto.English, LanguageDto.French, LanguageDto.German, LanguageDto.Italian, LanguageDto.Japanese, LanguageDto.Lithuanian, LanguageDto.Portuguese, LanguageDto.Russian, LanguageDto.Spanish, LanguageDto.Turkish};

        /// <summary>
        /// Holds a display name for every language in both SupportedUserInterfaceLanguages and
        /// SupportedReportingLanguages; a language added to either list needs an entry here.
        /// </summary>
        public IReadOnlyDictionary<LanguageDto, string> LanguageMap { get; } = new Dictionary<LanguageDto, string> {
            [LanguageDto.English] = "English", 
            [LanguageDto.French] = "Français",
            [LanguageDto.Spanish] = "Español",
            [LanguageDto.Portuguese] = "Português",
            [LanguageDto.Italian] = "Italiano",
            [LanguageDto.Japanese] = "日本語",
            [LanguageDto.Russian] = "Русский",
            [LanguageDto.Arabic] = "عربى",
            [LanguageDto.Turkish] = "Türk",
            [LanguageDto.Lithuanian] = "Lithuanian",
            [LanguageDto.Chinese] = "Chinese",
            [LanguageDto.German] = "German"
        };
        
    }
}
