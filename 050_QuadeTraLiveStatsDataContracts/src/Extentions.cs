/*
 * Maps each supported language value to a .NET culture name. Any value without a matching case is
 * rejected with an exception instead of a fallback culture.
 */
namespace QuadeTra.LiveStats.DataContracts
{
    using System;

    public static class Extentions
    {
        public static string ToDotNetCultureName(this LanguageDto language)
        {
            switch (language)
            {
                // English alone maps to a neutral culture with no region. Every other case names a
                // specific regional culture.
                case LanguageDto.English:
                    return "en";
                case LanguageDto.EnglishAmerican:
                    return "en-US";
                case LanguageDto.Spanish:
                    return "es-ES";
                case LanguageDto.SpanishLatinAmerican:
                    return "es-MX";
                case LanguageDto.Portuguese:
                    return "pt-PT";
                // Portuguese splits into the European "pt-PT" culture and the Brazilian "pt-BR"
                // culture.
                case LanguageDto.PortugueseBrazil:
                    return "pt-BR";
                case LanguageDto.French:
                    return "fr-FR";
                case LanguageDto.Chinese:
                    return "zh-CN";
                case LanguageDto.Italian:
                    return "it-IT";
                case LanguageDto.German:
                    return "de-DE";
                case LanguageDto.Polish:
                    return "pl-PL";
                case LanguageDto.Lithuanian:
                    return "lt-LT";
                case LanguageDto.Hungarian:
                    return "hu-HU";
                case LanguageDto.Russian:
                    return "ru-RU";
                case LanguageDto.Hebrew:
                    return "he-IL";
                case LanguageDto.Ukraine:
                    return "uk-UA";
                // Any value with no case lands here and throws NotSupportedException, including an
                // integer cast to the enum that has no defined member.
                default:
                    throw new NotSupportedException($"Langugae {language} is not supported.");
            }
        }
    }
}
