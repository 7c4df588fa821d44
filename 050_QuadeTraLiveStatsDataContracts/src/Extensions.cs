using System;

namespace QuadeTra.LiveStats.DataContracts
{
    /// <summary>
    /// Extension methods for the shared contract types.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Maps a supported interface language to the culture name handed to .NET globalization
        /// APIs. Each LanguageDto member needs an arm here; a member without one throws
        /// NotSupportedException at runtime rather than failing to compile.
        /// </summary>
        public static string ToDotNetCultureName(this LanguageDto language)
        {
            return language switch
            {
                LanguageDto.English => "en",
                LanguageDto.EnglishAmerican => "en-US",
                LanguageDto.Spanish => "es-ES",
                LanguageDto.SpanishLatinAmerican => "es-MX",
                LanguageDto.Portuguese => "pt-PT",
                LanguageDto.PortugueseBrazil => "pt-BR",
                LanguageDto.French => "fr-FR",
                LanguageDto.Chinese => "zh-CN",
                LanguageDto.Italian => "it-IT",
                LanguageDto.German => "de-DE",
                LanguageDto.Polish => "pl-PL",
                LanguageDto.Lithuanian => "lt-LT",
                LanguageDto.Hungarian => "hu-HU",
                LanguageDto.Russian => "ru-RU",
                LanguageDto.Turkish => "tr-TR",
                LanguageDto.Hebrew => "he-IL",
                LanguageDto.Ukraine => "uk-UA",
                LanguageDto.Japanese => "ja-JP",
                LanguageDto.ChineseTraditional => "zh-Hant",
                LanguageDto.Thai => "th",
                LanguageDto.Arabic => "ar",
                LanguageDto.Welsh => "cy-GB",
                LanguageDto.EnglishAfl => "en-AU",
                _ => throw new NotSupportedException($"Language {language} is not supported.")
            };
        }
    }
}
