/*
 * Extends the general application metadata with basketball-specific settings: a theme, the
 * application variant, language lists and a language map, and directories for profiles and
 * auto-updates.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.DataContracts;
using LanguageDto = QuadeTra.LiveStats.DataContracts.LanguageDto;

namespace QuadeTra.LiveStats.Basketball.Configuration
{
    public interface IBasketballApplicationMetadata : IApplicationMetadata
    {
        string Theme { get; }
        /// <summary>
        /// Chooses between the Fiba and Altavan variants of ApplicationType.
        /// </summary>
        ApplicationType ApplicationType { get; }

        IReadOnlyDictionary<LanguageDto, string> LanguageMap { get; }
        LanguageDto[] SupportedReportingLanguages { get; }
        LanguageDto[] SupportedUserInterfaceLanguages { get; }

        string ProfilePathDirectory { get; }
        string AutoUpdateDirectory { get; }
    }
}
