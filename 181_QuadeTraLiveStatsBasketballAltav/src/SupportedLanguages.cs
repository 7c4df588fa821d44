/*
 * Fixes which LanguageDto values the user interface and reports accept, as two static arrays whose
 * order is the listed order.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts
{
    public static class SupportedLanguages
    {
        /// <summary>
        /// Twelve interface languages; every one also appears in the reporting list.
        /// </summary>
        public static readonly LanguageDto[] SupportedUserInterfaceLanguages =
        {
            LanguageDto.English,
            LanguageDto.Spanish,
            LanguageDto.SpanishLatinAmerican,
            LanguageDto.Portuguese,
            LanguageDto.PortugueseBrazil,
            LanguageDto.French,
            LanguageDto.Chinese,
            LanguageDto.Italian,
            LanguageDto.German,
            LanguageDto.Polish,
            LanguageDto.Lithuanian,
            LanguageDto.Russian
        };

        /// <summary>
        /// Fifteen reporting languages: the twelve interface languages plus Hungarian, Hebrew and
        /// Ukraine, so a language valid for reports is not always valid for the interface.
        /// </summary>
        public static readonly LanguageDto[] SupportedReportingLanguages =
        {
            LanguageDto.English,
            LanguageDto.Spanish,
            LanguageDto.SpanishLatinAmerican,
            LanguageDto.Portuguese,
            LanguageDto.PortugueseBrazil,
            LanguageDto.French,
            LanguageDto.Chinese,
            LanguageDto.Italian,
            LanguageDto.German,
            LanguageDto.Polish,
            LanguageDto.Lithuanian,
            LanguageDto.Hungarian,
            LanguageDto.Russian,
            LanguageDto.Hebrew,
            LanguageDto.Ukraine,
        };
    }
}
