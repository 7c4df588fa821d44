/*
 * Shortens a penalty's foul description to its first four characters for the XML output.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml
{
    internal static partial class FoulTypeTranslator
    {
        public static string? TranslateToDescriptionAbbreviation(PenaltyType penaltyType, FoulType? foulType)
        {
            // A null description stays null.
            return TranslateToDescription(penaltyType, foulType)?.Substring(0, 4);
        }
    }
}
