/*
 * Holds fixed product identity values and the language lists for the application.
 */
using QuadeTra.LiveStats.DataContracts;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.Configuration
{
    public static class ApplicationMetadata
    {
        public static readonly Guid UpgradeCode = new Guid("0ecec655-bdf8-4d23-8047-6c8e61f81d16");

        public static string ApplicationId => "LiveStats.ALTAVEL";

        public static string ApplicationDisplayName => "ALTAVEL LiveStats";

        public static string ProductGroup => "LiveStats";

        public static readonly LanguageDto[] SupportedUserInterfaceLanguages = new[] { LanguageDto.English, LanguageDto.Russian };

        public static readonly LanguageDto[] SupportedReportingLanguages = new[] { LanguageDto.English, LanguageDto.French, LanguageDto.Russian, LanguageDto.Spanish };

        /// <summary>
        /// Only English and Russian have entries here, and English maps to "Default" rather than to
        /// a culture name. French and Spanish are reporting languages with no entry, so looking
        /// them up with the indexer throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<LanguageDto, string> LanguageMap = new Dictionary<LanguageDto, string>
        {
            { LanguageDto.English, "Default" },
            { LanguageDto.Russian, "ru-RU" }
        };
    }
}
